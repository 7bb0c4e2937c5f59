namespace IccSyncCommonModels.Models
{
    /// <summary>
    /// The print-mode selectors that name one profile of a medium.
    /// </summary>
    public class CommonProfilingKey
    {
        public CommonPublicIccEnum ColorSpace { get; set; }
        public bool IsColorSpaceSpecified { get; set; }
        public int Quality { get; set; }
        public int ExtraPasses { get; set; }
        public bool MaximumDetail { get; set; }
        public bool Enhancer { get; set; }
    }
}
