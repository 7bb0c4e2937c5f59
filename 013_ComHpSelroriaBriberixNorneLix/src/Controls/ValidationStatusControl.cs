namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// ValidationControl statuses.
    /// </summary>
    public enum ValidationStatusControl
    {
        /// <summary>
        /// No validation value.
        /// </summary>
        Ready,

        /// <summary>
        /// Validation successfully passed.
        /// </summary>
        Ok,

        /// <summary>
        /// Validation didn't pass.
        /// </summary>
        Error,

        /// <summary>
        /// Validating.
        /// </summary>
        Validating,
    }
}
