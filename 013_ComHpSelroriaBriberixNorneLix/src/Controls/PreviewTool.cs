namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Available tools.
    /// </summary>
    public enum PreviewTool
    {
        /// <summary>
        /// Zoom in.
        /// </summary>
        ZoomIn,

        /// <summary>
        /// Zoom out.
        /// </summary>
        ZoomOut,

        /// <summary>
        /// Pan.
        /// </summary>
        Pan,

        /// <summary>
        /// Interactive content.
        /// </summary>
        InteractiveContent,

        /// <summary>
        /// AreaSelection.
        /// </summary>
        AreaSelection,

        /// <summary>
        /// Pointer.
        /// </summary>
        None,
    }
}
