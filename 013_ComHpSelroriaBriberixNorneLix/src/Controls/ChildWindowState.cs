namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Child window states.
    /// </summary>
    public enum ChildWindowState
    {
        /// <summary>
        /// Closed.
        /// </summary>
        Closed,

        /// <summary>
        /// Open.
        /// </summary>
        Open
    }
}
