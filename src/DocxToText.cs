/*
 * Extracts plain text from a .docx file. ExtractText opens the file as an OPC package, follows the
 * officeDocument relationship to the main part, loads that part's XML and finds w:body. GetXmlText
 * then walks the body recursively, turning text runs, breaks, tabs and paragraphs into a string.
 * GetDocumentRelFromRels and GetExtractedTextFromZipFile read the same archive through
 * SharpZipLib: the first returns the main part's path from _rels/.rels, and the second pulls body
 * text from the entry named by _entry. Each method opens and closes the file on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.IO.Packaging;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace PFSearch
{
    public class DocxToText
    {
        string _fileName = string.Empty;
        /// <summary>
        /// Entry name that GetExtractedTextFromZipFile compares with each archive entry name,
        /// ignoring case.
        /// </summary>
        string _entry = string.Empty;

        /// <summary>
        /// Only stores the path; a missing or unreadable file surfaces as an exception from
        /// whichever method later opens it.
        /// </summary>
        public DocxToText(string fileName)
        {
            _fileName = fileName;

        }

        /// <summary>
        /// Returns the Target of the officeDocument relationship in _rels/.rels without its leading
        /// slash, so "/word/document.xml" becomes "word/document.xml", the form that archive entry
        /// names take; returns null when there is no such entry or no such relationship.
        /// </summary>
        private string GetDocumentRelFromRels()
        {
           

            using (ZipFile zipFile = new ZipFile(_fileName))
            {
                foreach (ZipEntry zipEntry in zipFile)
                {
                    if (string.Compare(zipEntry.Name, "_rels/.rels", true) == 0)
                    {
                        Stream stream = zipFile.GetInputStream(zipEntry);

                        XmlDocument doc = new XmlDocument();
                        doc.PreserveWhitespace = true;
                        doc.Load(stream);
                        stream.Close();

                        var nt = new XmlNamespaceManager(doc.NameTable);
                        nt.AddNamespace("ns", "http://schemas.openxmlformats.org/package/2006/relationships");
                        var node = doc.DocumentElement.SelectSingleNode("//ns:Relationship[@Type='http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument']", nt);
                        if (node == null)
                        {
                            // Leaving the loop falls through to the null return below.
                            break;
                        }

                        var path = ((XmlElement)node).GetAttribute("Target");
                        return path.TrimStart('/');
                    }
                    
                }
                zipFile.Close();
            }
            return null;
        }

        /// <summary>
        /// Finds the first entry whose name equals _entry, ignoring case, and returns its body text
        /// from GetXmlText; gives an empty string when no entry matches or the matched XML has no
        /// w:body.
        /// </summary>
        private string GetExtractedTextFromZipFile()
        {
            StringBuilder result = new StringBuilder();

            using (ZipFile zipFile = new ZipFile(_fileName))
            {
                foreach (ZipEntry zipEntry in zipFile)
                {
                    if (string.Compare(zipEntry.Name, _entry, true) == 0)
                    {
                        Stream stream = zipFile.GetInputStream(zipEntry);

                        XmlDocument doc = new XmlDocument();
                        doc.PreserveWhitespace = true;
                        doc.Load(stream);
                        stream.Close();

                        var nt = new XmlNamespaceManager(doc.NameTable);
                        nt.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                        var node = doc.DocumentElement.SelectSingleNode("//w:body", nt);
                        if (node == null)
                        {
                            return string.Empty;
                        }

                        result.Append(GetXmlText(node));
                        break;
                    }
                }
                zipFile.Close();
            }

            return result.ToString();
        }

        /// <summary>
        /// Concatenates the text of node's element children, recursing into every element not
        /// handled below, so runs, hyperlinks and table cells are all reached; only t elements
        /// contribute text. Elements are matched by local name alone, whatever their namespace. For
        /// a body with paragraphs "Hello" and "World" the result is "Hello", two newlines, "World",
        /// two newlines.
        /// </summary>
        private string GetXmlText(XmlNode node)
        {
            if (node == null || node.NodeType != XmlNodeType.Element)
            {
                return string.Empty;
            }

            var result = new StringBuilder();

            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {

                    switch (child.LocalName)
                    {
                        case "t":
                            // Text whose xml:space is "preserve" is kept as it is; other text loses
                            // its trailing whitespace.
                            string space = ((XmlElement)child).GetAttribute("xml:space");
                            result.Append(space == "preserve" ? child.InnerText : child.InnerText.TrimEnd());

                            break;
                        case "cr":
                        case "br":
                            result.Append(Environment.NewLine);
                            break;
                        case "tab":
                            result.Append('\t');
                            break;
                        // Every paragraph, including one nested in a table cell, ends with two
                        // newlines, which keeps paragraphs apart in the output.
                        case "p":
                            result.Append(GetXmlText(child));
                            result.Append(Environment.NewLine);
                            result.Append(Environment.NewLine);
                            break;
                        default:
                            result.Append(GetXmlText(child));
                            break;
                    }

                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns the body text of the main document part, or null when the package has no
        /// officeDocument relationship or the part's XML has no w:body; the package is opened
        /// read-only and disposed on return.
        /// </summary>
        public string ExtractText()
        {
            using (var package = Package.Open(_fileName, FileMode.Open, FileAccess.Read))
            {
                var part = GetMainDocumentPart(package);
                if (part != null)
                {
                    using (Stream stream = part.GetStream())
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.PreserveWhitespace = true;

                       
                        doc.Load(stream);
                        stream.Close();

                        var nt = new XmlNamespaceManager(doc.NameTable);
                        nt.AddNamespace("w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
                        var node = doc.DocumentElement.SelectSingleNode("//w:body", nt);
                        if (node == null)
                        {
                            return null;
                        }

                        return GetXmlText(node);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Resolves the target of the first officeDocument relationship against the package root to
        /// get its part; returns null when there is none.
        /// </summary>
        private static PackagePart GetMainDocumentPart(Package package)
        {
            foreach (var documentRelationship in package.GetRelationshipsByType("http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument"))
            {
                return package.GetPart(PackUriHelper.ResolvePartUri(new Uri("/", UriKind.Relative), documentRelationship.TargetUri));
            }
            return null;
        }

    }
}
