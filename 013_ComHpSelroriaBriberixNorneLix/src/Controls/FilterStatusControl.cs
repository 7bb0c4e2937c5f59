namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Filter statuses.
    /// </summary>
    public enum FilterStatusControl
    {
        /// <summary>
        /// No filter.
        /// </summary>
        Neutral,

        /// <summary>
        /// Ascending filter.
        /// </summary>
        Ascending,

        /// <summary>
        /// Descending filter.
        /// </summary>
        Descending,
    }
}
