using System;

namespace Ixvevo.LorreVio.AppServices.Events
{
    /// <summary>
    /// Timeout Event Arguments
    /// </summary>
    public class TimeoutEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TimeoutEventArgs class.
        /// </summary>
        /// <param name="showDialog">if set to <c>true</c> [show dialog].</param>
        public TimeoutEventArgs(bool showDialog)
        {
            // Tells the subscriber whether to show a dialog for this timeout.
            ShowDialog = showDialog;
        }

        /// <summary>
        /// Gets or sets the show dialog.
        /// </summary>
        /// <value>
        /// The show dialog.
        /// </value>
        public bool ShowDialog { get; set; }
    }
}
