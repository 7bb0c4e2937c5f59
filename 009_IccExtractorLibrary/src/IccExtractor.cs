/*
 * Connects to a printer's paper-management web service on port 8085 of an IPv4 address, reads its
 * localized media categories and media once, and writes selected ICC profiles to disk as .icc
 * files. The constructor checks the address, builds the service client, picks a service language
 * from the current culture, and then fills categoryList, paperList and numberOfIccProfiles.
 * ExtractIccProfile depends on that state: it looks up the category name in categoryList, builds a
 * file name from the profile's iccName, fetches the profile bytes and passes them to DownloadIcc.
 * The service client and language are static, so every instance uses the connection from the most
 * recent construction.
 */
using IccExtractorLibrary.Model;
using IccExtractorLibrary.WebReference;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace IccExtractorLibrary
{
    public class IccExtractor
    {
        /// <summary>
        /// Static, so constructing a second extractor points every existing instance at the new
        /// printer.
        /// </summary>
        private static PaperManagementService service;
        private static Language currentLanguage;

        /// <summary>
        /// The Windows color profile folder under the system directory, for example
        /// C:\Windows\System32\spool\drivers\color.
        /// </summary>
        private static readonly string defaultExtractionPath = Environment.SystemDirectory + "\\spool\\drivers\\color";

        /// <summary>
        /// These three fields are filled only by GetMediumData; they stay null or zero when the
        /// address is invalid or the service calls throw.
        /// </summary>
        public CategoryLocalization[] categoryList;
        public MediumList paperList;
        public int numberOfIccProfiles;

        public IccExtractor(string printerIp)
        {
            if (IsValidIp(printerIp))
            {
                try
                {
                    service = new PaperManagementService()
                    {
                        Url = "http://" + printerIp + ":8085"
                    };
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }

                // The language must be set before GetMediumData, because both list requests pass
                // it.
                currentLanguage = GetCurrentCulture();

                Console.WriteLine("Getting data of printer " + printerIp);
                GetMediumData(printerIp);
            }
            else
            {
                Console.WriteLine("Printer IP " + printerIp + " not valid.");
            }
        }

        public bool IsValidIp(string ip)
        {
            if (String.IsNullOrWhiteSpace(ip))
            {
                return false;
            }
            string[] splitValues = ip.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }

            return splitValues.All(r => byte.TryParse(r, out byte tempForParsing));
        }

        private void GetMediumData(string printerIp)
        {
            // Both service calls receive these by ref, so the second call starts from whatever the
            // first one left in them.
            XmlAttribute[] outputAttributes = null;
            XmlElement outputHeader = null;

            try
            {
                Outcome result;

                // categoryList is assigned whatever the call returns, whether or not the outcome
                // is OK.
                categoryList = service.getMediumCategoryList(ref outputHeader, currentLanguage, true, ref outputAttributes, out result);

                if (result == Outcome.OK)
                {
                    Console.WriteLine("Categories detected: " + categoryList.Length);
                }

                paperList = service.getMediumList(ref outputHeader, string.Empty, currentLanguage, true, ref outputAttributes, out result);

                if (result == Outcome.OK)
                {
                    Console.WriteLine("Papers detected: " + paperList.Medium.Length);

                    if (paperList != null)
                    {
                        // Counts one entry per profiling ticket across all media; media with 2, 0
                        // and 1 tickets give 3.
                        numberOfIccProfiles = 0;

                        for (int i = 0; i < paperList.Medium.Length; i++)
                        {
                            foreach (var profilingTicket in paperList.Medium[i].ProfilingTicket)
                            {
                                numberOfIccProfiles++;
                            }
                        }
                    }

                    Console.WriteLine("Icc profiles detected: " + numberOfIccProfiles);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Writes to the system color folder.
        /// </summary>
        public Icc ExtractIccProfile(Medium media, int profileIndex)
        {
            return ExtractIccProfile(media, profileIndex, defaultExtractionPath);
        }

        public Icc ExtractIccProfile(Medium media, int profileIndex, string path)
        {
            XmlAttribute[] outputAttributes = null;
            XmlElement outputHeader = null;

            // Media in the "CUSTOM" category are identified by their donor id instead of their own
            // medium id.
            Icc icc = new Icc
            {
                MediaId = media.CategoryId != "CUSTOM" ? media.MediumId : media.DonorId,
                MediaName = media.Localization.Name,
                MediaVersion = media.Version
            };

            // The loop does not stop at the first match, so the last matching category wins; with
            // no match MediaCategoryName stays unset. categoryList must already be loaded, or this
            // loop throws.
            foreach (var category in categoryList)
            {
                if (category.Id == media.CategoryId)
                {
                    icc.MediaCategoryName = category.Value;
                }
            }

            if (Directory.Exists(path))
            {
                Console.WriteLine("Media name: " + icc.MediaName);
                // profileIndex must be a valid index into ProfilingTicket; this line sits outside
                // the try block, so a bad index throws to the caller.
                icc.IccName = media.ProfilingTicket[profileIndex].iccName;

                Console.WriteLine("ICC name: " + icc.IccName);

                string modifiedIccName = icc.IccName;

                // Splits on ", " to separate the series from the rest. For "Series X, Glossy,
                // Matte" PrinterSeries is "Series X" and oem is "Glossy, Matte", because the
                // substring keeps everything after the first separator. With no separator oem is
                // null.
                var iccElements = Regex.Split(icc.IccName, ", ");
                icc.PrinterSeries = iccElements[0];
                string oem = iccElements.Length > 1 ? icc.IccName.Substring(icc.PrinterSeries.Length + 2) : null;

                // For custom media whose name differs from the part after the series, the file is
                // named from the series plus the media's own name, so it does not reuse the
                // profile's file name.
                if (media.CategoryId == "CUSTOM" && oem != icc.MediaName)
                {
                    modifiedIccName = icc.PrinterSeries + ", " + icc.MediaName;
                    Console.WriteLine(icc.IccName + " already exists. It will be used the following ICC name to generate the file: " + modifiedIccName);
                }

                // The path is joined with a literal backslash, so a path that already ends in one
                // produces a doubled separator.
                icc.IccPath = path + "\\" + ReplaceSpecialCharacters(modifiedIccName) + ".icc";
                Console.WriteLine("ICC Path: " + icc.IccPath);

                try
                {
                    Outcome result;

                    // The outcome is not checked here; a null profile array makes DownloadIcc
                    // write nothing.
                    var iccProfile = service.getProfile(media.MediumId, media.ProfilingTicket[profileIndex].Key, ref outputHeader, PublicIccEnum.UNDEFINED, false, ref outputAttributes, out result);
                    DownloadIcc(iccProfile, icc.IccPath);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            else
            {
                Console.WriteLine("Directory: " + path + " not found.");
            }

            return icc;
        }

        /// <summary>
        /// FileMode.Create replaces any existing file at the path.
        /// </summary>
        private static void DownloadIcc(byte[] arrayProfile, string path)
        {
            if (!String.IsNullOrEmpty(path) && arrayProfile != null)
            {
                using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    fileStream.Write(arrayProfile, 0, arrayProfile.Length);
                }
            }
        }

        /// <summary>
        /// Spells out angle brackets, then removes \ / : * ? " and |, each pass limited to 1.5
        /// seconds. "A&lt;B&gt;:C" becomes "Aless than B&gt;:C", then "Aless than Bgreater than
        /// :C", then "Aless than Bgreater than C".
        /// </summary>
        private static string ReplaceSpecialCharacters(string filename)
        {
            return Regex.Replace(Regex.Replace(Regex.Replace(filename, "<", "less than ", RegexOptions.None, TimeSpan.FromSeconds(1.5)),
                                                  ">", "greater than ", RegexOptions.None, TimeSpan.FromSeconds(1.5)),
                                                  "(\\\\|/|:|\\*|\\?|\"|\\|)", String.Empty, RegexOptions.None, TimeSpan.FromSeconds(1.5));
        }

        /// <summary>
        /// Maps the two-letter ISO language of the current culture to a service Language; any
        /// language not listed falls back to en_US.
        /// </summary>
        private static Language GetCurrentCulture()
        {
            CultureInfo currentCulture = CultureInfo.CurrentCulture;
            Language culture = Language.en_US;

            if (currentCulture != null)
            {
                string currentCultureIsoLanguageName = currentCulture.TwoLetterISOLanguageName;

                if (currentCultureIsoLanguageName == "en")
                {
                    culture = Language.en_US;
                }
                else if (currentCultureIsoLanguageName == "es")
                {
                    culture = Language.es_ES;
                }
                else if (currentCultureIsoLanguageName == "ca")
                {
                    culture = Language.ca_ES;
                }
                else if (currentCultureIsoLanguageName == "de")
                {
                    culture = Language.de_DE;
                }
                else if (currentCultureIsoLanguageName == "fr")
                {
                    culture = Language.fr_FR;
                }
                else if (currentCultureIsoLanguageName == "it")
                {
                    culture = Language.it_IT;
                }
                else if (currentCultureIsoLanguageName == "pt")
                {
                    culture = Language.pt_PT;
                }
                else if (currentCultureIsoLanguageName == "ja")
                {
                    culture = Language.ja_JP;
                }
                else if (currentCultureIsoLanguageName == "ru")
                {
                    culture = Language.ru_RU;
                }
                else if (currentCultureIsoLanguageName == "ko")
                {
                    culture = Language.ko_KR;
                }
                else if (currentCultureIsoLanguageName == "pl")
                {
                    culture = Language.pl_PL;
                }
                else if (currentCultureIsoLanguageName == "nl")
                {
                    culture = Language.nl_NL;
                }
                else if (currentCultureIsoLanguageName == "zh")
                {
                    // Chinese is split by the parent culture's Windows name: "CHT" gives zh_TW,
                    // and a missing parent or any other value gives zh_CN.
                    if (currentCulture.Parent == null)
                    {
                        culture = Language.zh_CN;
                    }
                    else if (currentCulture.Parent.ThreeLetterWindowsLanguageName == "CHS")
                    {
                        culture = Language.zh_CN;
                    }
                    else if (currentCulture.Parent.ThreeLetterWindowsLanguageName == "CHT")
                    {
                        culture = Language.zh_TW;
                    }
                    else
                    {
                        culture = Language.zh_CN;
                    }
                }
            }

            Console.WriteLine("Current language: " + culture);

            return culture;
        }
    }
}
