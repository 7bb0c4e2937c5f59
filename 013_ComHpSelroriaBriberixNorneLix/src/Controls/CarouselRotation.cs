namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Rotation degrees.
    /// </summary>
    public enum CarouselRotation
    {
        /// <summary>
        /// Indeterminate.
        /// </summary>
        Indeterminate = -1,

        /// <summary>
        /// 0° rotation.
        /// </summary>
        Degrees0 = 0,

        /// <summary>
        /// 90° rotation.
        /// </summary>
        Degrees90 = 90,

        /// <summary>
        /// 180° rotation.
        /// </summary>
        Degrees180 = 180,

        /// <summary>
        /// 270° rotation.
        /// </summary>
        Degrees270 = 270,
    }
}
