namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
	/// Ink status.
	/// </summary>
    public enum InkStatus
    {
        /// <summary>
        /// Normal status.
        /// </summary>
        Ready,

        /// <summary>
        /// Warning status.
        /// </summary>
        Warning,

        /// <summary>
        /// Error status.
        /// </summary>
        Error,

        /// <summary>
        /// Third party status.
        /// </summary>
        ThirdParty,

        /// <summary>
        /// Altered status.
        /// </summary>
        Altered,

        /// <summary>
        /// No cartridge status.
        /// </summary>
        NoCartridge,

        /// <summary>
        /// Unknown status.
        /// </summary>
        Unknown
    }
}
