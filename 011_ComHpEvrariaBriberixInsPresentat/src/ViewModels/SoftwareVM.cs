using System;

namespace Com.Hp.Evraria.Briberix.Ins.Presentation.ViewModels
{
    /// <summary>
    /// SoftwareVM class
    /// </summary>
    public class SoftwareVM
    {
        /// <summary>
        /// Gets or sets the SoftwareId.
        /// </summary>
        /// <value>
        /// The SoftwareId.
        /// </value>
        public string SoftwareId { get; set; }

        /// <summary>
        /// Gets or sets the ProductNumber.
        /// </summary>
        /// <value>
        /// The ProductNumber.
        /// </value>
        public string ProductNumber { get; set; }

        /// <summary>
        /// Gets or sets the Model Name.
        /// </summary>
        /// <value>
        /// The Model Name.
        /// </value>
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the Type.
        /// </summary>
        /// <value>
        /// The Type.
        /// </value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        /// <value>
        /// The Version.
        /// </value>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the HttpURL.
        /// </summary>
        /// <value>
        /// The HttpURL.
        /// </value>
        public string HttpURL { get; set; }

        /// <summary>
        /// Gets or sets the HelpURL.
        /// </summary>
        /// <value>
        /// The HelpURL.
        /// </value>
        public string HelpURL { get; set; }

        /// <summary>
        /// Gets or sets the FtpURL.
        /// </summary>
        /// <value>
        /// The FtpURL.
        /// </value>
        public string FtpURL { get; set; }

        /// <summary>
        /// Gets or sets the FileSize.
        /// </summary>
        /// <value>
        /// The FileSize.
        /// </value>
        public int FileSize { get; set; }

        /// <summary>
        /// Gets or sets the SoarSoftwareSubType.
        /// </summary>
        /// <value>
        /// The SoarSoftwareSubType.
        /// </value>
        public string SoarSoftwareSubType { get; set; }

        /// <summary>
        /// Gets or sets the SoarSoftwareType.
        /// </summary>
        /// <value>
        /// The SoarSoftwareType.
        /// </value>
        public string SoarSoftwareType { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the OSDetail.
        /// </summary>
        /// <value>
        /// The OSDetail.
        /// </value>
        public string[] OSDetail { get; set; }

        /// <summary>
        /// Gets or sets the LanguageCode.
        /// </summary>
        /// <value>
        /// The LanguageCode.
        /// </value>
        public string LanguageCode { get; set; }

        /// <summary>
        /// Gets or sets the CountryCode.
        /// </summary>
        /// <value>
        /// The CountryCode.
        /// </value>
        public string CountryCode { get; set; }

        /// <summary>
        /// Gets or sets the Identifier.
        /// </summary>
        /// <value>
        /// The Identifier.
        /// </value>
        public string Identifier { get; set; }

        /// <summary>
        /// Gets or sets the IdentifierType.
        /// </summary>
        /// <value>
        /// The IdentifierType.
        /// </value>
        public string IdentifierType { get; set; }

        /// <summary>
        /// Gets or sets the LegacyOsId.
        /// </summary>
        /// <value>
        /// The LegacyOsId.
        /// </value>
        public int LegacyOsId { get; set; }

        /// <summary>
        /// Gets or sets the MinVersion.
        /// </summary>
        /// <value>
        /// The MinVersion.
        /// </value>
        public string MinVersion { get; set; }
    }
}
