namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
	/// Modal window startup location.
	/// </summary>
    public enum ModalWindowStartupLocation
    {
        /// <summary>
        /// Center.
        /// </summary>
        Center,
        
        /// <summary>
        /// Manual.
        /// </summary>
        Manual,
        
        /// <summary>
        /// Top left.
        /// </summary>
        TopLeft,
        
        /// <summary>
        /// Top.
        /// </summary>
        Top,
        
        /// <summary>
        /// Top right.
        /// </summary>
        TopRight,
        
        /// <summary>
        /// Left.
        /// </summary>
        Left,
        
        /// <summary>
        /// Right.
        /// </summary>
        Right,
        
        /// <summary>
        /// Bottom left.
        /// </summary>
        BottomLeft,
        
        /// <summary>
        /// Bottom.
        /// </summary>
        Bottom,
        
        /// <summary>
        /// Bottom right.
        /// </summary>
        BottomRight
    }
}
