namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Rotation degrees of the image's text.
    /// </summary>
    public enum BasePreviewControlTextRotation
    {
        /// <summary>
        /// Do not rotate.
        /// </summary>
        Rotate0 = 0,

        /// <summary>
        /// Rotate 90°.
        /// </summary>
        Rotate90 = 90,

        /// <summary>
        /// Rotate 180°.
        /// </summary>
        Rotate180 = 180,

        /// <summary>
        /// Rotate 270°.
        /// </summary>
        Rotate270 = 270,
    }
}
