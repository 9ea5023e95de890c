using System;
using System.IO;
using System.Windows.Forms;

namespace PSSManagerSDK.Util
{
    /// <summary>Names the PDFs that the printer writes.</summary>
    public static class PDFRenamingHelper
    {
        private static readonly string[] OfficePrefixes = { "Microsoft Word - ", "Microsoft PowerPoint - ", "Microsoft Excel - " };

        /// <summary>The document name without the prefix that Office puts before it in a print job's title.</summary>
        public static string RemoveOfficePrefixes(string name)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            foreach (string prefix in OfficePrefixes)
            {
                if (name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return name.Substring(prefix.Length);
            }
            return name;
        }

        /// <summary>A new file may be written; an existing one only when the user agrees.</summary>
        public static bool IsOverwritingAllowed(string path)
        {
            if (!File.Exists(path))
                return true;
            return MessageBox.Show("'" + path + "' already exists. Do you want to replace it?", "PDF Sign&Seal",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// The PDF's full name: the document's name with .pdf in its folder (the user's documents
        /// folder where the job names none); null when the user declines to replace a file.
        /// </summary>
        public static string GetPDFFileName(string directory, string name, string userName)
        {
            if (string.IsNullOrEmpty(directory))
                directory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string path = Path.Combine(directory, name + ".pdf");
            return IsOverwritingAllowed(path) ? path : null;
        }
    }
}
