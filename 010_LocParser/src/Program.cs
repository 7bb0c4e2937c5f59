/*
 * Builds localized copies of a LocBaml-style CSV. Main takes a base directory, and
 * LocBamlCSVReplacer.DoIt reads the en-US CSV with LocBamlCSVSplitter. For each culture, a
 * LocLanguaje loads id-to-text pairs from an XML string catalog, and DoIt writes a CSV whose
 * column 6 is replaced wherever column 1 matches an id. Each culture starts from a fresh copy of
 * the en-US rows, so one culture's replacements never reach the next. Missing ids and exceptions
 * go to log.txt in the current directory, and catalog reading reports to the console.
 * XMLfilesConsistencyChecker compares catalog keys between cultures and en-us, and PaserCsv turns
 * a comma-separated translation table into S elements written to its own log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Xml;

namespace LocParser
{
    class Program
    {
        // FOR BAML
        public static readonly string LOCBAML_FILE = "HPDIInstaller";

        // FOR NON BAML XML FILES
        public static readonly string STRING_CTLG_FILE = "HPIntegratedInstaller_ctg.xml";
        /// <summary>
        /// This is appended to baseDirectory, which Main makes end in a backslash, so the four '..'
        /// parts climb four folders above it. For C:\a\b\c\d\e\ the de-de catalog becomes
        /// C:\a\build\Localization\xml\integrated\de-de\HPIntegratedInstaller_ctg.xml.
        /// </summary>
        public static readonly string STRING_CTLG_DIR = "..\\..\\..\\..\\build\\Localization\\xml\\integrated";

        /// <summary>
        /// Only the first argument is used. A path that is not an existing directory ends the
        /// program before log.txt is created, and the result of DoIt is ignored.
        /// </summary>
        static void Main(string[] args)
        {
            var p = "";
            if (args.Length > 0)
            {
                p = args[0];
                if (!Directory.Exists(p))
                    return;
            }
            // Every path below is built by plain concatenation, so the trailing backslash is
            // needed. With no argument p is empty and becomes a single backslash, which points at
            // the root of the current drive.
            if (!p.EndsWith("\\"))
                p = p + "\\";
            LocBamlCSVReplacer replacer = new LocBamlCSVReplacer(p);
            replacer.DoIt();
        }


        /// <summary>
        /// Holds the en-US rows and the log writer for one run. LocBamlCSVSplitter and LocLanguaje
        /// derive from it to share baseDirectory; they use the parameterless constructor, so they
        /// open no log and their logTex stays null.
        /// </summary>
        public class LocBamlCSVReplacer
        {
            protected String baseDirectory;
            /// <summary>
            /// Rows as read from the en-US CSV; they are never edited, so each culture can start
            /// from a copy.
            /// </summary>
            List<String[]> columnsListOrig;
            /// <summary>
            /// Working copy for the current culture; ReplaceStrings edits its rows in place.
            /// </summary>
            List<String[]> columnsList;
            List<String[]> columnsListLoc = new List<String[]>();
            protected StreamWriter logTex;

            public LocBamlCSVReplacer()
            {
            }

            /// <summary>
            /// Creates or overwrites log.txt in the current working directory, not in
            /// baseDirectory. The writer stays open until DoIt closes it, so a second DoIt call on
            /// the same instance would write to a closed writer.
            /// </summary>
            public LocBamlCSVReplacer(String baseDirectory)
            {
                this.baseDirectory = baseDirectory;
                FileInfo file = new FileInfo("log.txt");
                logTex = file.CreateText();
            }

            /// <summary>
            /// Runs Split on in-memory samples: a line with no commas, a plain seven-field row, two
            /// rows separated by CRLF, quoted text containing a comma, quoted text with doubled
            /// quotes, and entity-encoded text without quotes. The results are discarded, so this
            /// only shows whether Split throws.
            /// </summary>
            public void DoTest()
            {
                LocBamlCSVSplitter splitTest = new LocBamlCSVSplitter(baseDirectory);
                string strTestLine;
                strTestLine = "test";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));

                strTestLine = "HPIPPro.g.en-US.resources:literalstringslocalization.baml,litPrintSizeAreaNotValid:System.String.$Content,None,True,True,,The defined size of the printable area is not valid.";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));

                strTestLine = "HPIPPro.g.en-US.resources:literalstringslocalization.baml,litPrintSizeAreaNotValid:System.String.$Content,None,True,True,,The defined size of the printable area is not valid.";
                strTestLine += "\r\n";
                strTestLine += "HPIPPro.g.en-US.resources:literalstringslocalization.baml,litPrintSizeAreaNotValid:System.String.$Content,None,True,True,,The defined size of the printable area is not valid.";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));

                strTestLine = "HPIPPro.g.en-US.resources:literalstringslocalization.baml,litPrintSizeAreaNotValid:System.String.$Content,None,True,True,,\"The defined size of the, printable area is not valid.\"";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));

                strTestLine = "HPePrintAndShare.g.en-US.resources:welcomescreen.baml,tbWSShare1:System.Windows.Controls.TextBlock.$Content,Text,True,True,,\"Sign in to your IXVEVO ePrint &amp; Share account. If you still don&apos;t have one, get a free account now <a Uid=\"\"hlWSShare1\"\">here</a> or click on the &quot;Sign in&quot; and then &quot;New to IXVEVO ePrint&amp;Share&quot; links.\"";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));

                strTestLine = "HPePrintAndShare.g.en-US.resources:welcomescreen.baml,tbWSShare1:System.Windows.Controls.TextBlock.$Content,Text,True,True,,Add and select the files you &quot; want to share from your list.";
                splitTest.Split(new StreamReader(new System.IO.MemoryStream(new ASCIIEncoding().GetBytes(strTestLine))));
            }

            /// <summary>
            /// Returns false only when the en-US CSV is missing. Errors while splitting or while
            /// producing a culture are logged and the loop moves on, so true does not mean every
            /// file was written.
            /// </summary>
            public bool DoIt()
            {
                LocBamlCSVSplitter baseEnUS = new LocBamlCSVSplitter(baseDirectory);
                string filenameEnUS = baseDirectory + LOCBAML_FILE + "-en-US.csv";
                logTex.WriteLine("LOCBAML en-US file: " + filenameEnUS);
                if (!File.Exists(filenameEnUS))
                {
                    logTex.WriteLine("File not found: " + filenameEnUS);
                    logTex.Close();
                    return false;
                }

                StreamReader streamReaderEnUS = File.OpenText(filenameEnUS);
                try
                {
                    // If Split throws here, columnsListOrig stays null, and the Select in the loop
                    // then throws for every culture, each time caught and logged.
                    columnsListOrig = baseEnUS.Split(streamReaderEnUS);
                }
                catch (Exception ex)
                {
                    logTex.WriteLine(ex.Message);
                }

                // Each LocLanguaje reads its XML catalog in its constructor, so all thirteen
                // catalogs are loaded here before any CSV is written. A missing catalog leaves an
                // empty dictionary, and that culture's output keeps the en-US text.
                List<LocLanguaje> localizedProducts = new List<LocLanguaje>
                {
                    new LocLanguaje("de-de", baseDirectory),
                    new LocLanguaje("fr-fr", baseDirectory),
                    new LocLanguaje("it-it", baseDirectory),
                    new LocLanguaje("pt-br", baseDirectory),
                    new LocLanguaje("es-es", baseDirectory),
                    new LocLanguaje("ja-jp", baseDirectory),
                    new LocLanguaje("ru-ru", baseDirectory),
                    new LocLanguaje("ko-KR", baseDirectory),
                    new LocLanguaje("zh-cn", baseDirectory),
                    new LocLanguaje("zh-tw", baseDirectory),
                    new LocLanguaje("ca-es", baseDirectory),
                    new LocLanguaje("pl-PL", baseDirectory),
                    new LocLanguaje("nl-NL", baseDirectory),
                };
                foreach (var culture in localizedProducts)
                {
                    try
                    {
                        // Clone copies each row array, so writing column 6 for one culture leaves
                        // columnsListOrig and later cultures untouched. The strings themselves are
                        // immutable and can be shared.
                        columnsList = columnsListOrig.Select(item => (string[])item.Clone()).ToList();
                        List<String[]> columnsList2 = ReplaceStrings(culture);
                        // The file name keeps the culture casing from the list above, for example
                        // HPDIInstaller-de-de.csv or HPDIInstaller-ko-KR.csv.
                        String saveFile = baseDirectory + "\\" + LOCBAML_FILE + "-" + culture.Culture + ".csv";
                        saveInFile(saveFile, columnsList2);
                    }
                    catch (Exception ex)
                    {
                        logTex.WriteLine(ex.Message);
                    }
                }

                logTex.Close();
                return true;
            }

            /// <summary>
            /// Works on the columnsList field that DoIt sets just before the call, and returns that
            /// same list changed in place. For each catalog id it scans every row, and each row
            /// whose column 1 equals the id gets the translation in column 6, duplicates included.
            /// A row with fewer than two fields, or a matching row with fewer than seven, throws,
            /// and DoIt then skips this culture.
            /// </summary>
            List<string[]> ReplaceStrings(LocLanguaje lang)
            {
                List<String[]> columnsList = this.columnsList;

                Dictionary<string, string> ids = lang.IDsStrings;
                foreach (KeyValuePair<string, string> item in ids)
                {
                    bool foundInBaml = false;
                    string key = item.Key;
                    string culturetranslation = item.Value;

                    foreach (string[] value in columnsList)
                    {
                        if (value[1] == key)
                        {
                            foundInBaml = true;
                            value[6] = culturetranslation;
                        }
                    }

                    // Ids that are in the catalog but not in the CSV are only logged; CSV rows
                    // with no catalog id keep their en-US text.
                    if (!foundInBaml)
                    {
                        logTex.WriteLine("This id is not found: " + key + ". String: " + culturetranslation);
                    }
                }
                return columnsList;
            }

            /// <summary>
            /// Joins exactly columns 0 to 6 with commas and overwrites the file. No quotes are
            /// added, so column 6 must already carry its CSV quoting, which Split keeps and
            /// ReadFromXML adds. Extra columns are dropped, and a row with fewer than seven throws.
            /// </summary>
            void saveInFile(string filename, List<String[]> columsListLocalized)
            {
                FileInfo file = new FileInfo(filename);
                StreamWriter streamWriter = file.CreateText();

                foreach (string[] col in columsListLocalized)
                {
                    String save = col[0] + "," +
                        col[1] + "," +
                        col[2] + "," +
                        col[3] + "," +
                        col[4] + "," +
                        col[5] + "," +
                        col[6];
                    streamWriter.WriteLine(save);
                }
                streamWriter.Close();
            }
        }

        /***************************************************
        * 	Split class
        ****************************************************/
        public class LocBamlCSVSplitter : LocBamlCSVReplacer
        {
            /// <summary>
            /// Relies on the base parameterless constructor, so no log file is opened.
            /// </summary>
            public LocBamlCSVSplitter(String directory)
            {
                this.baseDirectory = directory;
            }

            /// <summary>
            /// Reads to the end and closes the reader. Lines without a quote are split on every
            /// comma and kept whatever their field count. A line with a quote is kept only when the
            /// text before its first quote splits into exactly seven fields; that last, empty field
            /// is then replaced by everything from the first quote to the last.
            /// </summary>
            public List<String[]> Split(StreamReader re)
            {
                List<String[]> columnsList = new List<String[]>();
                String line = null;
                int count = 0;

                while ((line = re.ReadLine()) != null)
                {
                    // For a,b,c,d,e,f,"x, y" the part before the quote is a,b,c,d,e,f, which gives
                    // seven fields ending in an empty one, and column 6 becomes "x, y" with its
                    // quotes and any doubled inner quotes kept. A quote before column 6 changes
                    // the count, so that line is dropped and is missing from every output file.
                    if (line.Contains("\""))
                    {
                        String[] quoteParts = line.Split('"');
                        int firstIndexString = line.IndexOf('"');
                        int lastIndexString = line.LastIndexOf('"');
                        String quotedText = line.Substring(firstIndexString, lastIndexString - firstIndexString + 1);
                        
                        line = quoteParts[0];
                        String[] columms = line.Split(',');
                        if (columms.Length != 7)
                        {
                            continue;
                        }

                        columms[6] = quotedText;

                        columnsList.Add(columms);
                    }
                    else
                    {
                        columnsList.Add(line.Split(','));
                    }
                    count++;
                }
                re.Close();

                return columnsList;
            }
        }

        /***************************************************
        * 	Check for missing localized strings
        ****************************************************/
        public class XMLfilesConsistencyChecker
        {
            private String baseDirectory;

            public XMLfilesConsistencyChecker(String directory)
            {
                this.baseDirectory = directory;
            }

            /// <summary>
            /// Prints to the console, for each of ten cultures, the en-us ids that culture lacks
            /// and the ids it has that en-us lacks. A culture whose catalog is missing has an empty
            /// dictionary, so every en-us id is reported for it.
            /// </summary>
            public void DoIt()
            {
                List<LocLanguaje> localizedProducts = new List<LocLanguaje>
                {
                    new LocLanguaje("de-de", baseDirectory),
                    new LocLanguaje("fr-fr", baseDirectory),
                    new LocLanguaje("it-it", baseDirectory),
                    new LocLanguaje("pt-br", baseDirectory),
                    new LocLanguaje("es-es", baseDirectory),
                    new LocLanguaje("ja-jp", baseDirectory),
                    new LocLanguaje("ru-ru", baseDirectory),
                    new LocLanguaje("ko-KR", baseDirectory),
                    new LocLanguaje("zh-cn", baseDirectory),
                    new LocLanguaje("zh-tw", baseDirectory),
                };

                // Read once and reused for every culture; its count line is printed again on each
                // pass.
                LocLanguaje base_en_us = new LocLanguaje("en-us", baseDirectory);

                foreach (LocLanguaje item in localizedProducts)
                {
                    Console.WriteLine("Culture: " + item.Culture + " Count:" + item.IDsStrings.Count);
                    Console.WriteLine("Culture: " + base_en_us.Culture + " Count:" + base_en_us.IDsStrings.Count);
                    foreach (KeyValuePair<string, string> ids in base_en_us.IDsStrings)
                    {
                        if (!item.IDsStrings.ContainsKey(ids.Key))
                        {
                            Console.WriteLine("Culture: " + item.Culture + " key not present: " + ids.Key);
                        }
                    }
                    foreach (KeyValuePair<string, string> ids in item.IDsStrings)
                    {
                        if (!base_en_us.IDsStrings.ContainsKey(ids.Key))
                        {
                            Console.WriteLine("Culture: " + item.Culture + " key not present in en-us: " + ids.Key);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Holds one culture's id-to-text map from its XML catalog. It derives from
        /// LocBamlCSVReplacer only for baseDirectory and opens no log.
        /// </summary>
        public class LocLanguaje : LocBamlCSVReplacer
        {
            private Dictionary<String, String> idsStrings = new Dictionary<string, string>();
            private String culture;

            public Dictionary<String, String> IDsStrings
            {
                get { return this.idsStrings; }
            }
            public String Culture
            {
                get { return this.culture; }
            }

            /// <summary>
            /// The catalog is read at once, so creating an instance does file reads and console
            /// output.
            /// </summary>
            public LocLanguaje(String culture, String directory)
            {
                this.culture = culture;
                this.baseDirectory = directory;

                // for xml
                ReadFromXML();
            }

            /// <summary>
            /// Collects every S element anywhere in the document, keyed by its id attribute. A
            /// missing or repeated id makes Add throw; the error is printed, and for a repeated id
            /// the first value is kept.
            /// </summary>
            void ReadFromXML()
            {

                String filenameCtlgFile = baseDirectory + Program.STRING_CTLG_DIR + "\\" + culture + "\\" + Program.STRING_CTLG_FILE;
                Console.WriteLine(culture + " file: " + filenameCtlgFile);
                if (!File.Exists(filenameCtlgFile))
                {
                    Console.WriteLine("File not found: " + filenameCtlgFile);
                    return;
                }
                XmlTextReader xmlReader = new XmlTextReader(filenameCtlgFile);
                // With no resolver, external DTDs and entities referenced by the catalog are not
                // fetched.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
                {
                    if (xmlReader.IsStartElement() && (xmlReader.Name == "S"))
                    {
                        String id = xmlReader.GetAttribute("id");
                        // This moves to the element's content, so ReadContentAsString returns the
                        // text inside the S element; an empty element has none.
                        String value = "";
                        if (!xmlReader.IsEmptyElement)
                        {
                            xmlReader.Read();
                            // The reader expands entity references such as &amp; in the content,
                            // so values hold the decoded characters.
                            value = xmlReader.ReadContentAsString();
                        }
                        // adds quotes if it contains commas or a Uid
                        if (value.Contains(',') || value.Contains("Uid="))
                        {
                            // Only a value that neither starts nor ends with a quote is wrapped,
                            // and inner quotes are left as they are; for example, Hello, world
                            // becomes "Hello, world". Without the quotes, saveInFile would turn
                            // the comma into an extra CSV field.
                            if (!value.StartsWith("\"") && !(value.EndsWith("\"")))
                                value = "\"" + value + "\"";
                        }
                        try
                        {
                            idsStrings.Add(id, value);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("Exception: " + ex.Message);
                            Console.WriteLine("Error when inserting this key/value: {0}/{1}", id, value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses an en-US CSV and a translation table from the given directory and writes S
        /// elements for the table to log.txt in the current directory. The constructor creates or
        /// overwrites that log.
        /// </summary>
        public class PaserCsv : IDisposable
        {

            /// <summary>
            /// Rows of the en-US CSV.
            /// </summary>
            List<String[]> columnsList = new List<String[]>();
            /// <summary>
            /// Rows of the translation table: the id first, then one field per language.
            /// </summary>
            List<String[]> columnsListLoc = new List<String[]>();

            String directory;
            StreamWriter logTex;

            public PaserCsv(String directory)
            {
                this.directory = directory;
                FileInfo file = new FileInfo("log.txt");
                logTex = file.CreateText();
            }

            /// <summary>
            /// Both file names are fixed and joined to directory by concatenation, so directory
            /// must end with a separator; the table is read with Encoding.Default. Only the S
            /// elements for table columns 0 to 10 are written, all to the log, which is then
            /// closed.
            /// </summary>
            public void Doit()
            {
                StreamReader sr = File.OpenText(directory + "Heleni-Client-en-US.csv");
                StreamReader lr = new StreamReader(directory + "book2.txt", Encoding.Default);

                String line = null;
                int count = 0;

                while ((line = sr.ReadLine()) != null)
                {
                    // Unlike Split, this keeps a row only when the line has exactly one quote
                    // character, and column 6 becomes the text after it without the quote; for
                    // a,b,c,d,e,f,"abc the row is kept with abc. A line with two or more quotes is
                    // dropped. Column 6 is set after Add, and the stored row still changes because
                    // the list holds the same array.
                    if (line.Contains("\""))
                    {
                        String[] quoteParts = line.Split('"');
                        line = quoteParts[0];
                        String[] columms = line.Split(',');
                        if (columms.Length != 7)
                        {
                            continue;
                        }

                        if (quoteParts.Length == 2)
                        {
                            columnsList.Add(columms);
                        }
                        columms[6] = quoteParts[1];

                    }
                    else
                    {
                        columnsList.Add(line.Split(','));
                    }
                    count++;
                }
                sr.Close();


                count = 0;
                while ((line = lr.ReadLine()) != null)
                {

                    columnsListLoc.Add(SplitCSVFromLocTeam(line));
                }
                lr.Close();

                int lang = 10;

                // Index 0 is the id column, so the first pass writes each id as its own text.
                for (lang = 0; lang < 11; lang++)
                {
                    fromSCVToXML(lang);
                }

                logTex.Close();

            }

            /// <summary>
            /// Writes one S line per table row, with the field at index lang put into the element
            /// text unchanged. A row with lang or fewer fields throws IndexOutOfRangeException,
            /// which Doit does not catch.
            /// </summary>
            void fromSCVToXML(int lang)
            {
                foreach (String[] col in columnsListLoc)
                {
                    String xml = "<S id=\"" + col[0] + "\" approved=\"yes\" length=\"-1\" comment=\"\" status=\"translated\">" + col[lang] + "</S>";
                    logTex.WriteLine(xml);
                }
            }

            /// <summary>
            /// Same layout as the replacer's saveInFile: columns 0 to 6 joined by commas,
            /// overwriting filename.
            /// </summary>
            void saveInFile(String filename)
            {
                FileInfo file = new FileInfo(filename);
                StreamWriter streamWriter = file.CreateText();

                foreach (string[] col in columnsList)
                {
                    String save = col[0] + "," +
                        col[1] + "," +
                        col[2] + "," +
                        col[3] + "," +
                        col[4] + "," +
                        col[5] + "," +
                        col[6];
                    streamWriter.WriteLine(save);
                }
                streamWriter.Close();
            }

            /// <summary>
            /// Copies the table field at columNum into column 6 of every CSV row whose column 1
            /// equals the table id. A table row without exactly six fields gets an error marker as
            /// its text instead, and ids with no CSV row are logged.
            /// </summary>
            void replaceString(int columNum)
            {

                foreach (string[] item in columnsListLoc)
                {
                    bool foundInBaml = false;
                    string key = item[0];
                    string culturetranslation = item[columNum];
                    if (item.Length != 6)
                    {
                        culturetranslation = "------ Translation Error -------";
                    }
                    foreach (string[] value in columnsList)
                    {
                        if (value[1] == key)
                        {
                            foundInBaml = true;
                            value[6] = culturetranslation;
                        }
                    }

                    if (!foundInBaml)
                    {
                        logTex.WriteLine("This id is not found: " + key + ". String: " + culturetranslation);
                    }
                }
            }

            /// <summary>
            /// A line that splits into exactly eleven fields is returned as split, quotes included.
            /// Any other line is rebuilt: a fragment that starts and ends with a quote is one field
            /// without its quotes. A fragment starting with a quote opens a field that later
            /// fragments join with their commas restored, and the fragment ending with a quote
            /// closes it and drops the outer quotes. An opened field that never closes is left out.
            /// </summary>
            public String[] SplitCSVFromLocTeam(String line)
            {
                String[] columms = line.Split(',');
                // For the second DoTest line the comma split gives seven fragments. "IMPRIMER and
                // Test " are rejoined as IMPRIMER, Test with its trailing space, giving six
                // fields: the id, DRUCKEN, that field, STAMPA, IMPRIMIR, IMPRIMIR.
                if (columms.Length != 11)
                {
                    List<String> fields = new List<string>();
                    String partialField = "";
                    foreach (var item in columms)
                    {
                        if (item.StartsWith("\"") && item.EndsWith("\""))
                        {
                            fields.Add(item.Trim("\"".ToCharArray()));
                            continue;
                        }
                        
                        if (item.EndsWith("\""))
                        {
                            partialField += "," + item;
                            String joinedField = partialField.Trim('"');
                            fields.Add(joinedField);
                            partialField = "";
                            continue;
                        }

                        if (item.StartsWith("\""))
                        {
                            partialField = item;
                            continue;
                        }

                        if (partialField != "")
                        {
                            partialField += "," + item;
                            continue;
                        }

                        fields.Add(item);

                    }
                    return fields.ToArray();
                }
                return columms;

            }

            /// <summary>
            /// Runs the splitter on one line without quotes and one with quoted fields, one of them
            /// holding a comma; the results are discarded.
            /// </summary>
            public void DoTest()
            {
                String csvLine = "btMWPrint:System.Windows.Controls.ContentControl.Content,DRUCKEN,IMPRIMER,STAMPA,IMPRIMIR,IMPRIMIR";
                SplitCSVFromLocTeam(csvLine);
                csvLine = "btMWPrint:System.Windows.Controls.ContentControl.Content,\"DRUCKEN\",\"IMPRIMER, Test \",STAMPA,IMPRIMIR,IMPRIMIR";
                SplitCSVFromLocTeam(csvLine);
            }

            /// <summary>
            /// Does nothing; the log writer is closed only at the end of Doit.
            /// </summary>
            public void Dispose()
            {
            }
        }

    }
}
