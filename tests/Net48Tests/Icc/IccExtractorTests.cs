using System;
using System.IO;
using System.Linq;
using System.Text;
using IccExtractorLibrary;
using Xunit;

namespace Net48Tests.Icc
{
    // Runs against the PaperManagement stand-in that .ci/run serves on 127.0.0.1:8085 with Net10Tests/Icc/printer.xml.
    public class IccExtractorTests
    {
        private static string Extract(IccExtractor extractor, string mediumId, int index, Func<IccExtractorLibrary.Model.Icc, bool> check)
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // Single fails the test if the medium id is missing or appears twice. The index
                // picks which of that medium's profiles is written.
                var icc = extractor.ExtractIccProfile(extractor.paperList.Medium.Single(m => m.MediumId == mediumId), index, dir);
                Assert.True(check(icc));
                // Substring(dir.Length + 1) drops the folder and one separator, leaving the bare
                // file name, such as "Series X, Glossy A.icc".
                return Encoding.ASCII.GetString(File.ReadAllBytes(icc.IccPath)) + "|" + icc.IccPath.Substring(dir.Length + 1);
            }
            finally
            {
                Directory.Delete(dir, true);
                // Files in the temp folder whose names begin with this folder's GUID name are
                // deleted as well.
                foreach (var f in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(dir) + "*")) File.Delete(f);
            }
        }

        [Fact]
        public void ReadsCatalogueAndExtractsTheChosenProfile()
        {
            var extractor = new IccExtractor("127.0.0.1");
            Assert.Equal(new[] { "PHOTO", "CUSTOM" }, extractor.categoryList.Select(c => c.Id));
            Assert.Equal(2, extractor.paperList.Medium.Length);
            Assert.Equal(3, extractor.numberOfIccProfiles);

            var result = Extract(extractor, "M1", 1, icc => icc.MediaId == "M1" && icc.MediaCategoryName == "Photo papers" && icc.PrinterSeries == "Series X");
            Assert.Equal("ICC-M1-RGB|Series X, Glossy A.icc", result);
        }

        [Fact]
        public void CustomMediumTakesDonorIdAndItsOwnNameEvenWithRegexCharactersInTheSeries()
        {
            var extractor = new IccExtractor("127.0.0.1");
            // C1 is expected to report M1's media id but give its own name to the file, and the
            // parentheses in the series must appear unchanged in that name.
            var result = Extract(extractor, "C1", 0, icc => icc.MediaId == "M1" && icc.PrinterSeries == "Series (X)");
            Assert.Equal("ICC-C1-CMYK|Series (X), My Matte.icc", result);
        }
    }
}
