namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Scaling mode.
    /// </summary>
    public enum BasePreviewControlScalingMode
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Proportional.
        /// </summary>
        Proportional,

        /// <summary>
        /// Full.
        /// </summary>
        Full,

        /// <summary>
        /// Edge.
        /// </summary>
        Edge,
    }
}
