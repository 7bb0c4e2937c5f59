namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Ruler position.
    /// </summary>
    public enum RulerPosition
    {
        /// <summary>
        /// Top.
        /// </summary>
        Top,

        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,

        /// <summary>
        /// Right.
        /// </summary>
        Right,

        /// <summary>
        /// Left.
        /// </summary>
        Left,
    }
}
