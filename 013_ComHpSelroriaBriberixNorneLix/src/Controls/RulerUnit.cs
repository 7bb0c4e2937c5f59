namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Available ruler units.
    /// </summary>
    public enum RulerUnit
    {
        /// <summary>
        /// Inch.
        /// </summary>
        Inch,

        /// <summary>
        /// Millimeter.
        /// </summary>
        Millimeter,
    }
}
