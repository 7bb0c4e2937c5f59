namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Popup vertical placement.
    /// </summary>
    public enum PopupVerticalPlacement
    {
        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Center.
        /// </summary>
        Center,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,
    }
}
