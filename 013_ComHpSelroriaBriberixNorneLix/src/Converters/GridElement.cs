namespace Com.Hp.Selroria.Briberix.NorneLix.Converters
{
    /// <summary>
    /// Available grid elements.
    /// </summary>
    public enum GridElement
    {
        /// <summary>
        /// Column.
        /// </summary>
        Column,
        
        /// <summary>
        /// Row.
        /// </summary>
        Row
    }
}
