/*
 * Static XPath helpers on System.Xml documents: load a string into a document, read or set one
 * node's text, and pretty-print a document. Every failure they catch is logged and ends in null,
 * an empty document or no change, so none of them throws for those cases.
 */
using Ixvevo.LorreVio.Common.Services;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace Ixvevo.LorreVio.Common.Helpers
{
    public static class XmlHelper
    {
        /// <summary>
        /// Accepts only an XmlDocument; any other IXPathNavigable, or null, returns null.
        /// </summary>
        public static string ToIndentedString(IXPathNavigable navigableDocument)
        {
            try
            {
                var xmlDocument = navigableDocument as XmlDocument;
                if (xmlDocument == null)
                {
                    return null;
                }

                // Writes to a StringBuilder, so the XML is held in memory and returned as a
                // string.
                var stringWriter = new StringWriter(new StringBuilder(), CultureInfo.CurrentCulture);
                var settings = new XmlWriterSettings() { Indent = true };
                var xmlTextWriter = XmlWriter.Create(stringWriter, settings);

                xmlDocument.Save(xmlTextWriter);
                return stringWriter.ToString();
            }
            catch (ArgumentNullException)
            {
                ServiceLocator.Get<ILoggerService>().
                    Error("APP_INFRASTRUCTURE: null argument exception in XmlHelper.ToIndentedString.");
                return null;
            }
        }

        /// <summary>
        /// nodeName is an XPath expression evaluated from the given node. A match returns
        /// InnerText, which joins the text of all descendants.
        /// </summary>
        public static string GetSingleNodeValue(IXPathNavigable navigableDocument, string nodeName, XmlNamespaceManager namespaceManager)
        {
            try
            {
                var xmlDocument = navigableDocument as XmlNode;
                if (xmlDocument == null)
                {
                    return null;
                }

                var node = xmlDocument.SelectSingleNode(nodeName, namespaceManager);
                // A missing node and a malformed expression both return null, so callers cannot
                // tell them apart.
                if (node == null)
                {
                    return null;
                }

                return node.InnerText;
            }
            catch (XPathException)
            {
                ServiceLocator.Get<ILoggerService>().
                    Error("APP_INFRASTRUCTURE: XPathException in XmlHelper.GetSingleNodeValue when trying to obtain node " + nodeName);
                return null;
            }
        }

        /// <summary>
        /// Setting InnerText replaces every child of the first matching node with one text node; if
        /// nothing matches, the document is left unchanged.
        /// </summary>
        public static void SetNodeValue(IXPathNavigable navigableDocument, string nodeName, string nodeValue, XmlNamespaceManager namespaceManager)
        {
            try
            {
                var xmlDocument = navigableDocument as XmlNode;
                if (xmlDocument == null)
                {
                    return;
                }

                var node = xmlDocument.SelectSingleNode(nodeName, namespaceManager);
                if (node != null)
                {
                    node.InnerText = nodeValue;
                }
            }
            catch (XPathException)
            {
                ServiceLocator.Get<ILoggerService>().
                    Error("APP_INFRASTRUCTURE: XPathException in XmlHelper.SetNodeValue when trying to obtain node " + nodeName);
                return;
            }
        }

        public static IXPathNavigable LoadXmlDocument(string inputXml)
        {
            try
            {
                var document = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the input are not
                // fetched.
                document.XmlResolver = null;
                document.LoadXml(inputXml);

                return document;
            }
            catch (XmlException)
            {
                ServiceLocator.Get<ILoggerService>()
                              .Error("APP_INFRASTRUCTURE: Error loading the XML that defines a custom form");
                // Malformed XML yields an empty document rather than null; lookups on it return
                // null and SetNodeValue changes nothing.
                return new XmlDocument();
            }
        }
    }
}
