/*
 * Command-line entry point that takes a dictionary path and a catalog path, loads both files
 * through ParsersXML, runs three comparisons and prints every logged message. Every step appends
 * to one shared log list. The exit code is 1 whenever that list is non-empty, so a run that logs
 * nothing is the only one that returns 0.
 */
using System;
using System.Collections.Generic;

namespace LocChecker
{
    class Program
    {
        public static ParsersXML parser;
        public static List<LogError> logMessages;

        public static int Main(string[] args)
        {
            string pathDictionary = "";
            string pathCatalog = "";
            int res = 0;

            logMessages = new List<LogError>();
            try
            {
                if(args.Length != 0)
                {
                    // The first and second arguments are read here. If the second is absent, the
                    // resulting exception is logged by the catch below as code 1.
                    pathDictionary = args[0];
                    pathCatalog = args[1];

                    parser = new ParsersXML(pathDictionary, pathCatalog, logMessages);

                    // When IsFound is false, the constructor has already logged the reason. In
                    // that case res stays 0 here, and the log check after the try sets it to 1.
                    if (parser.IsFound)
                    {
                        // Load also returns false when only warnings were logged, so duplicate
                        // warnings alone skip the comparisons and add code 2.
                        if (parser.Load(logMessages))
                        {
                            res = ShowExecuteCompare(logMessages);
                        }
                        else
                        {
                            logMessages.Add(new LogError(2, "Error reading xml", "XML Read", "Error"));
                            res = 1;
                        }
                    }
                }
                else
                {
                    logMessages.Add(new LogError(1, "Arguments not found", "Arguments", "Critical"));
                    res = 1;
                }
            }
            catch (Exception e)
            {
                logMessages.Add(new LogError(1, "Exception: " + e.Message, "Arguments", "Critical"));
                res = 1;
            }
            
            if(logMessages.Count > 0) 
            {
                Console.WriteLine("------------------------------------ ERRORS ------------------------------------");
                foreach (var item in logMessages)
                {
                    // Codes 12, 14 and 16 are the section headers from ShowExecuteCompare, and a
                    // blank line is printed before each one.
                    if(item.Id == 12 || item.Id == 14 || item.Id == 16)
                    {
                        Console.WriteLine("");
                    }

                    Console.WriteLine(item.Message);
                }
                res = 1;
            }

            return res;
        }

        /// <summary>
        /// Runs three comparisons on the loaded maps: dictionary keys missing from the catalog,
        /// catalog keys missing from the dictionary, and keys in both whose text differs. Each
        /// non-empty result adds a header entry followed by one Info entry per item. Returns 1 if
        /// any result was non-empty, though Main's non-empty log check gives exit code 1 in that
        /// case anyway.
        /// </summary>
        private static int ShowExecuteCompare(List<LogError> logMessages)
        {
            int count = 0;
            Dictionary<string, string> differens = new Dictionary<string, string>();

            // XAML - XML
            differens = new Dictionary<string, string>();
            differens = parser.CompareExistAllTags(parser.StrDictionary, parser.StrCatalog);
            if (differens.Count > 0)
            {
                logMessages.Add(new LogError(12, "------ Dictionary-Catatalog: values that the system does not found in Catalog ------", "Compare", "Warning"));
                foreach (var item in differens)
                {
                    logMessages.Add(new LogError(13, "--> \tID: " + item.Key + ",   \tValue: " + item.Value, "Compare", "Info"));
                }
                count = 1;
            }

            // XML - XAML
            differens = new Dictionary<string, string>();
            differens = parser.CompareExistAllTags(parser.StrCatalog, parser.StrDictionary);
            if (differens.Count > 0)
            {
                logMessages.Add(new LogError(14, "------ Catalog-Dictionary: values that the system does not found in Dictionary ------", "Compare", "Warning"));

                foreach (var item in differens)
                {
                    logMessages.Add(new LogError(15, "--> \tID: " + item.Key + ",   \tValue: " + item.Value, "Compare", "Info"));
                }
                count = 1;
            }

            // values that differ for the same key
            differens = new Dictionary<string, string>();
            // The listed value is the catalog's text, which is the text the header says the
            // dictionary should take.
            differens = parser.CompareEqualsStringsLP(parser.StrDictionary, parser.StrCatalog);
            if (differens.Count > 0)
            {
                logMessages.Add(new LogError(16, "------ Catalog (Learns Printers) --> Values that we must modified in Dictionary ------", "Compare", "Warning"));

                foreach (var item in differens)
                {
                    logMessages.Add(new LogError(17, "--> \tID: " + item.Key + ",   \tValue: " + item.Value, "Compare", "Info"));
                }
                count = 1;
            }

            return count;
        }
    }
}
