namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Ink IDs available.
    /// </summary>
    public enum InkType
    {
        /// <summary>
        /// C.
        /// </summary>
        C,
        
        /// <summary>
        /// LC.
        /// </summary>
        LC,
        
        /// <summary>
        /// M.
        /// </summary>
        M,
        
        /// <summary>
        /// LM.
        /// </summary>
        LM,
        
        /// <summary>
        /// Y.
        /// </summary>
        Y,
        
        /// <summary>
        /// K.
        /// </summary>
        K,
        
        /// <summary>
        /// MK.
        /// </summary>
        MK,
        
        /// <summary>
        /// PK.
        /// </summary>
        PK,
        
        /// <summary>
        /// GR.
        /// </summary>
        GR,
        
        /// <summary>
        /// LG.
        /// </summary>
        LG,
        
        /// <summary>
        /// R.
        /// </summary>
        R,
        
        /// <summary>
        /// G.
        /// </summary>
        G,
        
        /// <summary>
        /// B.
        /// </summary>
        B,
        
        /// <summary>
        /// LK.
        /// </summary>
        LK,
        
        /// <summary>
        /// DG.
        /// </summary>
        DG,
        
        /// <summary>
        /// PG.
        /// </summary>
        PG,
        
        /// <summary>
        /// PB.
        /// </summary>
        PB,
        
        /// <summary>
        /// O.
        /// </summary>
        O,
        
        /// <summary>
        /// W.
        /// </summary>
        W,
        
        /// <summary>
        /// B1.
        /// </summary>
        B1,
        
        /// <summary>
        /// B2.
        /// </summary>
        B2,
        
        /// <summary>
        /// E.
        /// </summary>
        E,
        
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown
    }
}
