namespace IccSyncCommonModels.Models
{
    /// <summary>
    /// An ICC profile on a printer, whatever its service generation.
    /// </summary>
    public class CommonProfile
    {
        public string IccName { get; set; }
        public string IccId { get; set; }
        public string MediumId { get; set; }
        public int Revision { get; set; }
        public CommonProfilingKey Selectors { get; set; }
    }
}
