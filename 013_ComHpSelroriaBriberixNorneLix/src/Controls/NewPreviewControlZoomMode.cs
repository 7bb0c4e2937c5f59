namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Preview zoom mode.
    /// </summary>
    public enum NewPreviewControlZoomMode
    {
        /// <summary>
        /// FitToPrinter.
        /// </summary>
        FitToPrinter,

        /// <summary>
        /// FitToRoll.
        /// </summary>
        FitToRoll,

        /// <summary>
        /// FitWithin.
        /// </summary>
        FitWithin,

        /// <summary>
        /// FitToLegend.
        /// </summary>
        FitToLegend,
    }
}
