namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
	/// Cluster color mode.
	/// </summary>
    public enum ClusterColorType
    {
        /// <summary>
        /// C1.
        /// </summary>
        C1, 
        
        /// <summary>
        /// C2.
        /// </summary>
        C2, 
         
        /// <summary>
        /// C3.
        /// </summary>
        C3,
        
        /// <summary>
        /// C4.
        /// </summary>
        C4,

        /// <summary>
        /// CO.
        /// </summary>
        CO
    }
}
