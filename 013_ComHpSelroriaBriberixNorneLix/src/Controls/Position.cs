namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
	/// Element position.
	/// </summary>
    public enum Position
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,
        
        /// <summary>
        /// Top.
        /// </summary>
        Top,
        
        /// <summary>
        /// Right.
        /// </summary>
        Right,
        
        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom
    }
}
