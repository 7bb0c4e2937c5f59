namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Collections;

    /// <summary>
    /// Interface <see cref="InkGroup"/> must implement.
    /// </summary>
    public interface IInkGroup : IInkItemInfo
    {
        /// <summary>
        /// Gets or sets the items within the group.
        /// </summary>
        IEnumerable InkItems { get; set; }
    }
}
