namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Controls' <see cref="InkItem"/> data context interface.
    /// </summary>
    public interface IInkItemInfo
    {
        /// <summary>
        /// Gets or sets ink ID.
        /// </summary>
        InkType InkId { get; set; }

        /// <summary>
        /// Gets or sets ink level.
        /// </summary>
        int Level { get; set; }

        /// <summary>
        /// Gets or sets ink level label.
        /// </summary>
        string LevelLabel { get; set; }

        /// <summary>
        /// Gets or sets ink label.
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// Gets or sets ink status.
        /// </summary>
        InkStatus Status { get; set; }

        /// <summary>
        /// Gets or sets status tool-tip.
        /// </summary>
        string StatusToolTip { get; set; }

        /// <summary>
        /// Gets or sets color tool-tip.
        /// </summary>
        string ColorToolTip { get; set; }
    }
}
