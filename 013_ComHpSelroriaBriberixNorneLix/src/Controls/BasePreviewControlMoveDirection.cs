namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Direction of movement.
    /// </summary>
    public enum BasePreviewControlMoveDirection
    {
        /// <summary>
        /// Move left.
        /// </summary>
        Left,

        /// <summary>
        /// Move right.
        /// </summary>
        Right,

        /// <summary>
        /// Move up.
        /// </summary>
        Up,

        /// <summary>
        /// Move down.
        /// </summary>
        Down,
    }
}
