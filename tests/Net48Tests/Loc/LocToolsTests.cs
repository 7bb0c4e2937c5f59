/*
 * Tests the LocParser and LocChecker tools by starting their built executables in fresh temporary
 * folders and reading back the files, log, standard output and exit code. LocParser's CSV
 * splitters are also called directly. Run starts the tool, NewDir makes an empty folder, and
 * Dictionary builds the XAML dictionary LocChecker reads. No test deletes its folders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace Net48Tests.Loc
{
    public class LocToolsTests
    {
        // Runs a tool's executable under the current runtime, the way its users start it.
        static int Run(string exe, string workDir, out string output, params string[] args)
        {
            // The Mono.Runtime type exists only under Mono. There the executable cannot be started
            // directly, so it is passed to the mono launcher as its first argument.
            var mono = Type.GetType("Mono.Runtime") != null;
            // Each argument is wrapped in double quotes so a path with spaces stays one argument.
            var info = new ProcessStartInfo(mono ? "mono" : exe)
            {
                Arguments = (mono ? "\"" + exe + "\" " : "") + string.Join(" ", System.Array.ConvertAll(args, a => "\"" + a + "\"")),
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var p = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit, so a child that fills the
                // pipe cannot block both processes.
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Each property resolves to the file of the assembly holding a type from that tool, which
        /// is the tool's executable.
        /// </summary>
        static string LocParserExe => typeof(LocParser.Program).Assembly.Location;
        static string LocCheckerExe => typeof(LocChecker.ParsersXML).Assembly.Location;

        // The tool joins its paths with backslashes; Mono keeps each such path as one file name
        // inside DIR when DIR is given with a trailing separator.
        // The catalog's XML reader takes the same path as a URI instead, and finds it three
        // folders up.
        const string Catalog = "\\..\\..\\..\\..\\build\\Localization\\xml\\integrated\\de-de\\HPIntegratedInstaller_ctg.xml";

        [Fact]
        public void LocParserWritesOneTablePerCultureFromTheEnglishTable()
        {
            var root = NewDir();
            // The trailing slash makes names joined with a backslash stay as single file names
            // inside dir. The three levels let the catalog path resolve back to root/build.
            var dir = root + "/1/2/3/";
            Directory.CreateDirectory(dir);
            File.WriteAllLines(dir + "\\HPDIInstaller-en-US.csv", new[]
            {
                "App.g.en-US.resources:a.baml,litSave:System.String.$Content,None,True,True,,Save",
                "App.g.en-US.resources:a.baml,litOpen:System.String.$Content,None,True,True,,\"Open, now\"",
            });
            var catalog = "<Catalog>\n<S id=\"litEmpty\"/>\n<S id=\"litSave:System.String.$Content\">Speichern</S>\n<S id=\"litGone\">Weg</S>\n</Catalog>";
            // The catalog is written to both places the tool may look: here as one file name
            // inside dir, and below as a real path under root.
            File.WriteAllText(dir + Catalog, catalog);
            Directory.CreateDirectory(root + "/build/Localization/xml/integrated/de-de");
            File.WriteAllText(root + "/build/Localization/xml/integrated/de-de/HPIntegratedInstaller_ctg.xml", catalog);

            Run(LocParserExe, dir, out var output, dir);

            // The culture tables are named with two backslashes before the name, so they are read
            // under that exact name.
            var de = File.ReadAllLines(dir + "\\\\HPDIInstaller-de-de.csv");
            Assert.Equal("App.g.en-US.resources:a.baml,litSave:System.String.$Content,None,True,True,,Speichern", de[0]);
            // litOpen has no catalog entry, so the English text stays, quotes included.
            Assert.Equal("App.g.en-US.resources:a.baml,litOpen:System.String.$Content,None,True,True,,\"Open, now\"", de[1]);
            // A culture without a catalog keeps the English text.
            Assert.EndsWith(",Save", File.ReadAllLines(dir + "\\\\HPDIInstaller-fr-fr.csv")[0]);
            var log = File.ReadAllText(Path.Combine(dir, "log.txt"));
            // litGone is in the catalog but not in the English table, so it is logged.
            Assert.Contains("This id is not found: litGone. String: Weg", log);
        }

        [Fact]
        public void LocParserWithoutEnglishTableLogsAndWritesNoTable()
        {
            var dir = NewDir() + "/";
            Run(LocParserExe, dir, out _, dir);

            Assert.Contains("File not found: " + dir + "\\HPDIInstaller-en-US.csv", File.ReadAllText(Path.Combine(dir, "log.txt")));
            // Only log.txt is left, so no culture table was written.
            Assert.Single(Directory.GetFiles(dir));
        }

        [Fact]
        public void SplitKeepsAQuotedTextColumnWhole()
        {
            var splitter = new LocParser.Program.LocBamlCSVSplitter("");
            // Two CRLF-separated lines. The first ends in a quoted column holding commas and
            // doubled quotes.
            var line = "f.baml,tb1:TextBlock.$Content,Text,True,True,,\"Sign in, or <a Uid=\"\"x\"\">here</a>\"\r\nf.baml,tb2,Text,True,True,\"bad\",x";
            var rows = splitter.Split(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(line))));

            // The second line's prefix before its first quote does not give seven fields: dropped.
            var row = Assert.Single(rows);
            // The seventh field keeps its outer quotes and doubled inner quotes unchanged.
            Assert.Equal("\"Sign in, or <a Uid=\"\"x\"\">here</a>\"", row[6]);
        }

        [Fact]
        public void SplitCsvFromLocTeamRejoinsQuotedFields()
        {
            using (var parser = new LocParser.Program.PaserCsv(NewDir() + "/"))
            {
                // Quoted fields lose their quotes, and their commas and trailing space are kept.
                var fields = parser.SplitCSVFromLocTeam("id,\"DRUCKEN\",\"IMPRIMER, Test \",STAMPA");
                Assert.Equal(new[] { "id", "DRUCKEN", "IMPRIMER, Test ", "STAMPA" }, fields);
                fields = parser.SplitCSVFromLocTeam("id,\"A, B, C\",STAMPA");
                Assert.Equal(new[] { "id", "A, B, C", "STAMPA" }, fields);
            }
        }

        /// <summary>
        /// Entries come in id and text pairs. Each id is both x:Uid and x:Key, and an odd count
        /// throws at entries[i + 1].
        /// </summary>
        static string Dictionary(params string[] entries)
        {
            var body = new StringBuilder();
            for (int i = 0; i < entries.Length; i += 2)
                body.Append("\n<System:String x:Uid=\"" + entries[i] + "\" x:Key=\"" + entries[i] + "\">" + entries[i + 1] + "</System:String>");
            return "<ResourceDictionary xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" xmlns:System=\"clr-namespace:System;assembly=mscorlib\">"
                + body + "</ResourceDictionary>";
        }

        [Fact]
        public void LocCheckerExitsZeroOnlyWhenDictionaryAndCatalogAgree()
        {
            var dir = NewDir();
            var dic = Path.Combine(dir, "dic.xaml");
            var ctg = Path.Combine(dir, "ctg.xml");
            // An empty entry does not hide the entry after it.
            File.WriteAllText(dic, Dictionary("litEmpty", "", "litSave", "Save", "litOpen", "Open").Replace("\"></System:String>", "\"/>"));
            File.WriteAllText(ctg, "<Catalog>\n<S id=\"litEmpty\"/>\n<S id=\"litOpen\">Open</S>\n<S id=\"litSave:1\">Save</S>\n</Catalog>");
            // The test expects the catalog id "litSave:1" to match the dictionary's litSave.
            Assert.Equal(0, Run(LocCheckerExe, dir, out var output, dic, ctg));
            Assert.Equal("", output);

            File.WriteAllText(ctg, "<Catalog>\n<S id=\"litSave\">Store</S>\n<S id=\"litNew\">New</S>\n</Catalog>");
            // Exit 1: litOpen is missing from the catalog, litNew from the dictionary, and litSave
            // differs.
            Assert.Equal(1, Run(LocCheckerExe, dir, out output, dic, ctg));
            Assert.Contains("values that the system does not found in Catalog", output);
            Assert.Contains("ID: litOpen", output);
            Assert.Contains("ID: litNew", output);
            Assert.Contains("ID: litSave,   \tValue: Store", output);
        }

        [Fact]
        public void LocCheckerWithoutBothArgumentsExitsOne()
        {
            var dir = NewDir();
            Assert.Equal(1, Run(LocCheckerExe, dir, out var output));
            Assert.Contains("Arguments not found", output);
            // With only one path, the tool reports an exception instead of the missing-arguments
            // text, and still exits 1.
            Assert.Equal(1, Run(LocCheckerExe, dir, out output, "only.xaml"));
            Assert.Contains("Exception: ", output);
        }
    }
}
