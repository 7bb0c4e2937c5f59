namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
	/// Position of the image's text.
	/// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "No zero value because the position is inherited from model.")]
    public enum BasePreviewControlImageTextPosition
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left = 1,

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
        Bottom,
    }
}
