using System;
using Ixvevo.LorreVio.AppServices.Types;

namespace Ixvevo.LorreVio.AppServices.Events
{
    /// <summary>
    /// Error Event Arguments
    /// </summary>
    public class GaldavelErrorEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the GaldavelErrorEventArgs class.
        /// </summary>
        public GaldavelErrorEventArgs(GaldavelErrorType errorType, string header, string message, string description)
        {
            // All values are stored as given; none are checked for null.
            ErrorType = errorType;
            Header = header;
            Message = message;
            Description = description;
        }

        /// <summary>
        /// Gets or sets the error type.
        /// </summary>
        /// <value>
        /// The error type.
        /// </value>
        public GaldavelErrorType ErrorType { get; set; }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
    }
}
