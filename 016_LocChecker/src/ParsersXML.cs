/*
 * Reads a XAML string dictionary and an XML catalog into key-to-text maps and compares them. The
 * constructor checks both paths and creates the maps only when both files exist. Load then fills
 * the maps through the two Read methods, which write every problem into the caller's shared log
 * list. The Compare methods take two maps and return the entries that are missing from the other
 * map, whose text differs, or whose text repeats. ChangeXAMLDictionary rewrites matching entries
 * in the dictionary file on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace LocChecker
{
    public class ParsersXML
    {
        private String pathNameDictionary;
        private String pathNameCatalog;

        /// <summary>
        /// True only when both paths were non-empty and both files existed. When false, the maps
        /// and stored paths stay null.
        /// </summary>
        private bool isFound;
        public bool IsFound
        {
            get { return isFound; }
        }

        /// <summary>
        /// Scratch values for the element being read, shared by both Read methods. Each matching
        /// element overwrites them before they are added to the result map.
        /// </summary>
        String id;
        String content;

        private Dictionary<string, string> strDictionary;
        public Dictionary<string, string> StrDictionary
        {
            get { return strDictionary; }
        }

        private Dictionary<string, string> strCatalog;
        public Dictionary<string, string> StrCatalog
        {
            get { return strCatalog; }
        }


        /// <summary>
        /// Values that CompareValuesDuplicates never reports, even when they repeat. Matching is
        /// exact and case-sensitive, which is why several spellings are listed.
        /// </summary>
        public static List<String> stringExceptions = new List<String>(new String[] { "OK", "Ok", "ok", "HP Designjet Customer Involvement Program (CIP)", "Backlit Material" });

        public ParsersXML() { }


        /// <summary>
        /// Every failure here is logged as Critical and leaves IsFound false rather than throwing,
        /// so the caller checks IsFound before calling Load.
        /// </summary>
        public ParsersXML(String pathNameDictionary, String pathNameCatalog, List<LogError> logMessages)
        {
            this.isFound = true;

            // ------------ Read Arguments ------------
            if (pathNameDictionary == String.Empty || pathNameCatalog == String.Empty)
            {
                logMessages.Add(new LogError(3, "The path name are empty", "Path Error", "Critical"));
                isFound = false;
            }

            // ------------ Check that both files exist ------------
            else if (!File.Exists(pathNameDictionary) || !File.Exists(pathNameCatalog))
            {
                logMessages.Add(new LogError(4, "Some file name do not exit", "Path Error", "Critical"));
                isFound = false;
            }
            else
            {
                this.pathNameDictionary = pathNameDictionary;
                this.pathNameCatalog = pathNameCatalog;

                strDictionary = new Dictionary<string, string>();
                strCatalog = new Dictionary<string, string>();
            }
        }

        
        // Load Dictionary and Catalog data in 2 arrays
        public bool Load(List<LogError> logMessages)
        {
            bool result = false;
            try
            {
                strDictionary = ReadXAMLDictionary(this.pathNameDictionary, logMessages);
                strCatalog = ReadXMLCatalog(this.pathNameCatalog, logMessages);

                result = true;
            }
            catch (Exception e)
            {
                logMessages.Add(new LogError(5, "Exception: " + e.Message, "XML Read", "Error"));
                result = false;
            }

            // Any entry in the list makes Load return false, including a duplicate-key or
            // duplicate-value warning and any entry logged before Load was called.
            if(logMessages.Count > 0)
            {
                result = false; 
            }
            
            return result;
        }
        

        /// <summary>
        /// Collects the text of every System:String element below the root, keyed by its x:Uid
        /// attribute. An exception outside a single element stops reading, but the entries read so
        /// far are still returned and checked for repeated values.
        /// </summary>
        public Dictionary<string, string> ReadXAMLDictionary(string pathNameDictionary, List<LogError> logMessages)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            Dictionary<string, string> duplicates = new Dictionary<string, string>();

            try
            {
                // Because the XmlTextReader is given a TextReader, the text is decoded as
                // ISO-8859-1 by the StreamReader, and any encoding named in the XML declaration is
                // not used.
                StreamReader myfile = new StreamReader(pathNameDictionary, Encoding.GetEncoding("ISO-8859-1"));
                using (XmlTextReader textReader = new XmlTextReader(myfile))
                {
                    // With a null resolver, external references such as a DTD are not fetched.
                    textReader.XmlResolver = null;

                    textReader.MoveToContent();
                    // Consumes the root start tag, so the loop below sees only the root's
                    // descendants.
                    textReader.ReadStartElement();
                    while (textReader.Read())
                    {
                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            if (textReader.Name == "System:String")
                            {
                                try
                                {
                                    id = textReader.GetAttribute("x:Uid");
                                    if (textReader.IsEmptyElement)
                                    {
                                        content = "";
                                    }
                                    else
                                    {
                                        // Steps onto the child text node. ReadContentAsString then
                                        // joins consecutive text and stops at the element's end
                                        // tag or at a child element.
                                        textReader.Read();
                                        content = textReader.ReadContentAsString();
                                    }
                                }
                                catch (XmlException e)
                                {
                                    logMessages.Add(new LogError(7, "Exception: " + e.Message, "XAML Read", "Error"));
                                }

                                try
                                {
                                    // Dictionary.Add throws on a repeated key, so the first
                                    // occurrence is kept and later ones are only logged.
                                    result.Add(id, content);
                                }
                                catch (SystemException)
                                {
                                    logMessages.Add(new LogError(8, "Duplicate key in Dictionary: <" + id + ">", "XAML Read", "Warning"));
                                }
                            }
                        }
                    }
                    textReader.Close();
                }
            }
            catch (Exception e)
            {
                logMessages.Add(new LogError(6, "Exception: " + e.Message, "XML Read", "Error"));
            }

            // search duplicate values id
            duplicates = CompareValuesDuplicates(result);
            // Each reported item holds one value that appears under more than one key; both
            // readers use code 20 for this warning.
            if (duplicates.Count > 0)
            {
                foreach (var item in duplicates)
                {
                    logMessages.Add(new LogError(20, "Duplicate value in Dictionary: <" + item.Value + ">", "XAML Read", "Warning"));
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the same way as the dictionary reader, but for elements named S, keyed by their id
        /// attribute.
        /// </summary>
        public Dictionary<string, string> ReadXMLCatalog(string pathNameCatalog, List<LogError> logMessages)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            Dictionary<string, string> duplicates = new Dictionary<string, string>();

            try
            {
                StreamReader myfile = new StreamReader(pathNameCatalog, Encoding.GetEncoding("ISO-8859-1"));
                using (XmlTextReader textReader = new XmlTextReader(myfile))
                {
                    textReader.XmlResolver = null;

                    textReader.MoveToContent();
                    textReader.ReadStartElement();
                    while (textReader.Read())
                    {

                        if (textReader.NodeType == XmlNodeType.Element)
                        {
                            if (textReader.Name == "S")
                            {
                                try
                                {
                                    id = textReader.GetAttribute("id");

                                    if (textReader.IsEmptyElement)
                                    {
                                        content = "";
                                    }
                                    else
                                    {
                                        textReader.Read();
                                        content = textReader.ReadContentAsString();
                                    }
                                }
                                catch (XmlException e)
                                {
                                    logMessages.Add(new LogError(10, "Exception: " + e.Message, "XML Read", "Error"));
                                }

                                // Only the part before the first colon becomes the key, so an id
                                // such as btnSave:Content is stored as btnSave. Two ids that share
                                // that prefix collide, and the second is logged with its full id.
                                string[] key = id.Split(':');
                                try
                                {
                                    result.Add(key[0], content);
                                }
                                catch (SystemException)
                                {
                                    logMessages.Add(new LogError(11, "Duplicate key in Catalog: <" + id + ">", "XML Read", "Warning"));
                                }
                            }
                        }
                    }
                    textReader.Close();
                }
            }
            catch (Exception e)
            {
                logMessages.Add(new LogError(9, "Exception: " + e.Message, "XML Read", "Error"));
            }

            // search duplicate values id
            duplicates = CompareValuesDuplicates(result);
            if(duplicates.Count > 0)
            {
                foreach (var item in duplicates)
                {
                    logMessages.Add(new LogError(20, "Duplicate value in Catalog: <" + item.Value + ">", "XML Read", "Warning"));
                }
            }

            return result;
        }
        
        // Compares all strings if they exist in both arrays - the orden are important
        public Dictionary<string, string> CompareExistAllTags(Dictionary<string, string> strGuide, Dictionary<string, string> strCheck)
        {
            Dictionary<string, string> notCorrespond = new Dictionary<string, string>();
            bool isEqual = false;

            // Adds each strGuide entry whose key has no match anywhere in strCheck. For guide {a,
            // b} and check {b, c}, the result is {a}. The inner loop scans all of strCheck for
            // each key.
            foreach (var XMLstr in strGuide)
            {
                isEqual = false;
                foreach (var strXAML in strCheck)
                {
                    if (XMLstr.Key == strXAML.Key)
                    {
                        isEqual = true;
                    }
                }
                if (!isEqual)
                {
                    notCorrespond.Add(XMLstr.Key, XMLstr.Value);
                }
            }

            return notCorrespond;
        }

        // returns the entries of strCheck whose key is in both but whose value differs
        public Dictionary<string, string> CompareEqualsStringsLP(Dictionary<string, string> strGuide, Dictionary<string, string> strCheck)
        {
            Dictionary<string, string> notCorrespond = new Dictionary<string, string>();
            
            foreach (var XMLstr in strGuide)
            {
                foreach (var strXAML in strCheck)
                {
                    if (XMLstr.Key == strXAML.Key)
                    {
                        // Only keys present in both maps are compared. For guide {a: Save} and
                        // check {a: Store}, the result holds a: Store, which is the text from
                        // strCheck.
                        if (XMLstr.Value != strXAML.Value)
                        {
                            notCorrespond.Add(strXAML.Key, strXAML.Value);
                        }
                    }
                }
            }
            return notCorrespond;
        }

        /// <summary>
        /// Returns one entry per value that occurs under two or more keys, keyed by the first key
        /// met with that value. For {a: Open, b: Open, c: Close}: a counts 2 and is added; b is
        /// skipped because Open is already in the result; c counts 1. The result is {a: Open}.
        /// </summary>
        public Dictionary<string, string> CompareValuesDuplicates(Dictionary<string, string> entries)
        {
            // This refers to the same instance as entries, not a copy.
            Dictionary<string, string> str = entries;
            Dictionary<string, string> duplicate = new Dictionary<string, string>();
            string value = "";
            int count = 0;

            foreach (var item in entries)
            {
                value = item.Value;
                count = 0;

                foreach (var item2 in str)
                {
                    if (item2.Value == value) count++;
                }

                if (count > 1 && !duplicate.ContainsValue(item.Value) && !stringExceptions.Contains(item.Value))
                {
                    duplicate.Add(item.Key, item.Value);
                }
            }
            return duplicate;
        }

        /// <summary>
        /// Sets the inner text of every direct child of the root whose x:Uid equals key, then saves
        /// the whole document back to the dictionary path. Returns false for an empty key or value,
        /// or when saving throws XmlException; other exceptions, such as a failed load, reach the
        /// caller. A key that matches nothing still saves the file and returns true.
        /// </summary>
        public Boolean ChangeXAMLDictionary(String key, String value)
        {
            bool result = false;

            if (key != "" && value != "")
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(pathNameDictionary);
                XmlNode docNode = doc.DocumentElement;

                // save changes
                foreach (XmlNode item in docNode.ChildNodes)
                {
                    if (item.Attributes != null && item.Attributes["x:Uid"] != null && item.Attributes["x:Uid"].Value == key)
                    {
                        // InnerText replaces all of the element's child content with a single text
                        // node.
                        item.InnerText = value;
                    }
                }

                // save xml
                try
                {
                    doc.Save(pathNameDictionary);
                    result = true;
                }
                catch (XmlException)
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
