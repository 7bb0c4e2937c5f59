namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Bound modes.
    /// </summary>
    public enum BoundDate
    {
        /// <summary>
        /// From.
        /// </summary>
        From,

        /// <summary>
        /// To.
        /// </summary>
        To,

        /// <summary>
        /// Single.
        /// </summary>
        Single
    }
}
