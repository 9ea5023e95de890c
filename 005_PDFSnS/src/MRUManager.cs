/*
 * Saves a list of strings to an XML file and reads it back in the same order. Save writes a
 * UTF-16, indented document whose root MRU element holds one MRUItem element per string. Load
 * scans for each MRU element and hands the same reader to LoadMRUItem, which gathers MRUItem texts
 * until that element closes. No state is kept between calls, so one instance can serve any number
 * of files.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Specialized;

namespace PDFSnS
{
    public class MRUManager
    {
        public MRUManager()
        {
        }

        /// <summary>
        /// Items come back in file order. Elements outside &lt;MRU&gt; are skipped. A missing file
        /// (before the first list is saved) gives no items; a malformed one makes the reader throw.
        /// </summary>
        public StringCollection Load(string MRUFileName)
        {
            StringCollection MRUItems = new StringCollection();
            if (!File.Exists(MRUFileName))
            {
                return MRUItems;
            }
            XmlReaderSettings xmlReaderSetting = new System.Xml.XmlReaderSettings();
            // Save indents its output, so whitespace is skipped here to keep that indentation from
            // showing up as nodes between the elements.
            xmlReaderSetting.IgnoreWhitespace = true;
            XmlReader xmlReader = XmlReader.Create(MRUFileName, xmlReaderSetting);

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.LocalName)
                    {
                        case "MRU":
                            {
                                // LoadMRUItem moves this same reader past the matching end tag, so
                                // the outer loop resumes after it; a second MRU element would have
                                // its items appended too.
                                LoadMRUItem(xmlReader, MRUItems);
                                break;
                            }
                    }
                }
            }
            xmlReader.Close();
            return MRUItems;
        } 

        private void LoadMRUItem(XmlReader xmlReader, StringCollection MRUItems)
        {
            while (xmlReader.Read())
            {
                // The loop also ends when Read returns false, so a file that stops before the
                // closing tag keeps the items read so far.
                if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.LocalName == "MRU")
                {
                    return;
                }
                else if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    switch (xmlReader.LocalName)
                    {

                        case "MRUItem":
                            {
                                // ReadString returns the element's text and leaves the reader on
                                // its end tag; an empty MRUItem adds an empty string.
                                MRUItems.Add(xmlReader.ReadString());
                                break;
                            }
                    }
                }
            }
        }

        private void SaveMRUItems(XmlTextWriter xmlWriter, StringCollection MRUItems)
        {
            foreach (string S in MRUItems)
            {
                xmlWriter.WriteElementString("MRUItem", S);
            }
        }

        public void Save(string MRUFileName, StringCollection MRUItems)
        {
            // Writing to the path replaces any existing file; Encoding.Unicode is UTF-16, which
            // the reader detects from the byte order mark.
            XmlTextWriter xmlWriter = new XmlTextWriter(MRUFileName, Encoding.Unicode);
            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("MRU");

            SaveMRUItems(xmlWriter, MRUItems);

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();

            xmlWriter.Flush();

            xmlWriter.Close();
        }
    }
}
