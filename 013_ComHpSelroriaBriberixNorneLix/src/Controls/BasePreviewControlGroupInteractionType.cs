namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
	/// Group interaction type.
	/// </summary>
    public enum BasePreviewControlGroupInteractionType
    {
        /// <summary>
        /// Movement.
        /// </summary>
        Movement,

        /// <summary>
        /// Scaling.
        /// </summary>
        Scaling
    }
}
