namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Popup horizontal placement.
    /// </summary>
    public enum PopupHorizontalPlacement
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,

        /// <summary>
        /// Center.
        /// </summary>
        Center,

        /// <summary>
        /// Right.
        /// </summary>
        Right,
    }
}
