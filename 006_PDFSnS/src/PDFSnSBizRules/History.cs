using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PDFSnSBizRules
{
    /// <summary>Reads and writes the list of signing and sealing operations.</summary>
    public static class History
    {
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<HistoryItem>));

        /// <summary>The items of a history file; none when the file doesn't exist yet.</summary>
        public static List<HistoryItem> Load(string path)
        {
            if (!File.Exists(path))
                return new List<HistoryItem>();
            using (FileStream stream = File.OpenRead(path))
                return (List<HistoryItem>)serializer.Deserialize(stream);
        }

        public static void SaveHistoryItems(List<HistoryItem> items, string path)
        {
            Directory.CreateDirectory(path.Substring(0, path.LastIndexOfAny(new[] { '\\', '/' })));
            using (FileStream stream = new FileStream(path, FileMode.Create))
                serializer.Serialize(stream, items);
        }
    }
}
