/*
 * Packs a list of files into a zip archive and reads zip streams back, either extracting them,
 * listing the entry names, or building FileEntry records that carry each entry's name, a type
 * derived from its extension and its uncompressed size. Every method opens its own DotNetZip
 * ZipFile in a using block. ExtractAll runs only after IsInsideFolder has resolved every entry
 * path against the target folder and accepted all of them.
 */
using System;
using System.Collections.Generic;
using Ionic.Zip;
using System.IO;
using PDFSnSLib;

namespace PDFSnSBizRules.FileSignSeal
{
    public class ZipManager
    {
        /// <summary>
        /// Creates a zip file containing the given files.
        /// </summary>
        /// <param name="filenames">The list of files to Zip</param>
        /// <param name="zipFileToCreate">The filename of the zip to be created.</param>
        /// <returns>True if zipping is successful, else False</returns>
        public static bool CreateZip(List<string> filenames, string zipFileToCreate)
        {
            try
            {
                using (ZipFile zip = new ZipFile())
                {
                    ZipEntry entry;
                    foreach (String filename in filenames)
                    {
                        entry = zip.AddFile(filename);
                        // Each entry is renamed to its bare file name, so source folders are
                        // dropped; for example, C:\in\a.pdf is stored as a.pdf.
                        entry.FileName = Path.GetFileName(filename);
                    }
                    zip.Save(zipFileToCreate);
                    return true;
                }
            }
            catch (Exception)
            {
                // Any exception while adding or saving is reported as false instead of being
                // thrown.
                return false;
            }
        }

        public static bool ExtractZip(Stream source, string destination)
        {
            try
            {
                using (ZipFile zip = ZipFile.Read(source))
                {
                    // Entries are checked against the current directory when no destination is
                    // given, and against the full path of destination otherwise.
                    string baseFolder = String.IsNullOrEmpty(destination) ? Directory.GetCurrentDirectory() : Path.GetFullPath(destination);
                    foreach (ZipEntry entry in zip)
                    {
                        if (!IsInsideFolder(baseFolder, entry.FileName))
                        {
                            // A single entry that resolves outside the folder rejects the whole
                            // archive before anything is written.
                            return false;
                        }
                    }
                    zip.ExtractAll(destination);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives the base folder exactly one trailing separator, then resolves the entry against it
        /// so that '..' segments and rooted names are normalised before the prefix test. With base
        /// C:\out, 'sub/a.pdf' becomes C:\out\sub\a.pdf and passes, while '..\x.pdf' becomes
        /// C:\x.pdf and fails. The trailing separator keeps C:\outer from matching C:\out. The
        /// second test accepts an entry that resolves to the folder itself, such as '.'. Both
        /// comparisons ignore case.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            string root = baseFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(root, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase)
                || String.Equals(target + Path.DirectorySeparatorChar, root, StringComparison.OrdinalIgnoreCase);
        }

        public static List<string> GetZipFilesList(Stream source)
        {
            List<string> filesList = new List<string>();
            using (ZipFile zip = ZipFile.Read(source))
            {
                foreach (string s in zip.EntryFileNames)
                {
                    filesList.Add(s);
                }
            }
            return filesList;
        }

        /// <summary>
        /// Lists the files with its type as a FileEntry object for a given zip stream.
        /// </summary>
        /// <param name="source">zip stream source</param>
        /// <returns>List of FileEntry for each file in the zip (source)</returns>
        public static List<FileEntry> GetZipEntries(Stream source)
        {
            List<FileEntry> filesList = new List<FileEntry>();
            using (ZipFile zip = ZipFile.Read(source))
            {
                foreach (ZipEntry entry in zip)
                {
                    // The extension passed to GetFileType includes its leading dot, and the size
                    // is the uncompressed byte count written as a string.
                    filesList.Add(new FileEntry(entry.FileName, PDFUtils.GetFileType(Path.GetExtension(entry.FileName)),entry.UncompressedSize.ToString()));
                }
            }
            return filesList;
        }
    }
}
