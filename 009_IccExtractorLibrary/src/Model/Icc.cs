namespace IccExtractorLibrary.Model
{
    /// <summary>
    /// One extracted ICC profile: its medium, its name and the file it was written to.
    /// </summary>
    public class Icc
    {
        public string MediaId { get; set; }
        public string MediaName { get; set; }
        public int MediaVersion { get; set; }
        public string MediaCategoryName { get; set; }
        public string IccName { get; set; }
        public string PrinterSeries { get; set; }
        public string IccPath { get; set; }
    }
}
