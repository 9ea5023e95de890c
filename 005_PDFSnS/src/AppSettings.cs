/*
 * Holds user interface preferences and fills them by streaming an XML settings file element by
 * element. These cover window size and position, quick access toolbar items, panel flags, theme,
 * and the first launch and test certificate prompt flags. ParseAppSettings walks the whole
 * document and hands the reader to a helper for each compound element. Each helper consumes nodes
 * up to that element's closing tag, so the main loop resumes after it. A read or parse failure
 * calls ReCoverAppSettings, which copies a backup over the settings file in the user's data folder
 * and calls ParseAppSettings again with _recovering set.
 */
using System;
using System.Xml;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PDFSnS
{
    public class AppSettings
    {

        private bool signatures;
        private bool thumbnails;
        private bool bookmarks;
        private bool firstLaunch;
        private string themeStyle;
        private QuickAccessToolbar _quickAccessToolbar = new QuickAccessToolbar();
        /// <summary>
        /// Defaults to true, so the test certificate prompt stays on when the file has no
        /// ShowAddTestCert element.
        /// </summary>
        private bool _show_Add_Test_Cert = true;
        private Size displaySize;
        private Point displayLocation;
        /// <summary>
        /// True only while ReCoverAppSettings re-parses; the catch block in ParseAppSettings checks
        /// it.
        /// </summary>
        private bool _recovering;


        public Size DisplaySize
        {
            get { return displaySize; }
            set { displaySize = value; }
        }

        public Point DisplayLocation
        {
            get { return displayLocation; }
            set { displayLocation = value; }
        }
        public QuickAccessToolbar QuickAccessToolbar
        {
            get { return _quickAccessToolbar; }
            set { _quickAccessToolbar = value; }
        }
        public bool FirstLaunch
        {
            get { return firstLaunch; }
            set { firstLaunch = value; }
        }
        public bool Signatures
        {
            get { return signatures; }
            set { signatures = value; }
        }
        public bool Thumbnails
        {
            get { return thumbnails; }
            set { thumbnails = value; }
        }
        public bool Bookmarks
        {
            get { return bookmarks; }
            set { bookmarks = value; }
        }
        public string Theme
        {
            get { return themeStyle; }
            set { themeStyle = value; }
        }
        public bool ShowAddTestCert
        {
            get { return _show_Add_Test_Cert; }
            set { _show_Add_Test_Cert = value; }
        }

        /// <summary>
        /// Parses at once; any value not found in the file keeps its field default.
        /// </summary>
        public AppSettings(string appSettingsPath)
        {
            ParseAppSettings(appSettingsPath);
        }

        /// <summary>
        /// Leaves every setting at its default: zero size and location, null theme, a new toolbar,
        /// and all flags false except ShowAddTestCert.
        /// </summary>
        public AppSettings()
        {

        }

        public void ParseAppSettings(string appSettingsPath)
        {
            try
            {
                XmlReaderSettings xrs = new XmlReaderSettings();
                xrs.IgnoreWhitespace = true;
                // With CheckCharacters on, characters outside the XML range raise an XmlException,
                // which the catch block turns into a restore.
                xrs.CheckCharacters = true;

                using (XmlReader reader = XmlReader.Create(appSettingsPath, xrs))
                {
                    while (reader.Read())
                    {
                        // Names are matched on LocalName, so a namespace prefix on an element does
                        // not stop it matching.
                        if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Text)
                        {
                            if (String.Equals(reader.LocalName, "DisplaySize"))
                            {
                                // The helper reads on to the DisplaySize closing tag, so the Width
                                // and Height inside it are not seen again by this loop.
                                ParseDisplaySize(reader);
                            }

                            if (String.Equals(reader.LocalName, "DisplayLocation"))
                            {
                                ParseDisplayLocation(reader);
                            }

                            if (String.Equals(reader.LocalName, "QuickAccessToolbar"))
                            {
                                ParseQuickAccessToolBar(reader);
                            }

                            if (String.Equals(reader.LocalName, "Signatures"))
                            {
                                // ReadElementContentAsBoolean accepts the XML Schema forms "true",
                                // "false", "1" and "0"; any other text throws and leads to a
                                // restore.
                                signatures = reader.ReadElementContentAsBoolean();
                            }

                            if (String.Equals(reader.LocalName, "Thumbnails"))
                            {
                                thumbnails = reader.ReadElementContentAsBoolean();
                            }

                            if (String.Equals(reader.LocalName, "Bookmarks"))
                            {
                                bookmarks = reader.ReadElementContentAsBoolean();
                            }

                            if (String.Equals(reader.LocalName, "Theme"))
                            {
                                // ReadString returns the element's text content; an element with
                                // no text gives an empty string.
                                themeStyle = reader.ReadString();
                            }
                            if (String.Equals(reader.LocalName, "ShowAddTestCert"))
                            {
                                _show_Add_Test_Cert = reader.ReadElementContentAsBoolean();
                            }

                            if (String.Equals(reader.LocalName, "FirstLaunch"))
                            {
                                firstLaunch = reader.ReadElementContentAsBoolean();
                            }
                        }
                    }

                    reader.Close();
                }
            }
            catch (Exception)
            {
                // A read or parse error outside a restore replaces AppSettings.xml with the backup
                // and parses again, and values read before the error stay set.
                if (!_recovering)
                {
                    // Exceptions thrown by the restore itself, such as a backup missing beside the
                    // program, are not caught here and reach the caller of ParseAppSettings or the
                    // constructor.
                    ReCoverAppSettings();
                }
            }

        }
        private void ParseDisplaySize(XmlReader reader)
        {
            // A fresh Size means a missing Width or Height leaves that dimension at zero;
            // ReadElementContentAsInt throws on non-integer text, and the caller's catch turns
            // that into a restore.
            displaySize = new Size();
            while (reader.Read())
            {
                if (String.Equals(reader.LocalName, "Width"))
                {
                    displaySize.Width = reader.ReadElementContentAsInt();
                }
                if (String.Equals(reader.LocalName, "Height"))
                {
                    displaySize.Height = reader.ReadElementContentAsInt();
                }
                // LocalName also matches the closing DisplaySize tag, which ends the helper. For
                // example, <DisplaySize><Width>800</Width><Height>600</Height></DisplaySize> sets
                // 800 by 600 and returns here.
                if (String.Equals(reader.LocalName, "DisplaySize"))
                {
                    return;
                }
            }
        }

        private void ParseDisplayLocation(XmlReader reader)
        {
            // Same pattern as ParseDisplaySize for X and Y; a missing coordinate stays 0.
            displayLocation = new Point();
            while (reader.Read())
            {
                if (String.Equals(reader.LocalName, "X"))
                {
                    displayLocation.X = reader.ReadElementContentAsInt();
                }
                if (String.Equals(reader.LocalName, "Y"))
                {
                    displayLocation.Y = reader.ReadElementContentAsInt();
                }
                if (String.Equals(reader.LocalName, "DisplayLocation"))
                {
                    return;
                }
            }
        }
        private void ParseQuickAccessToolBar(XmlReader reader)
        {
            while (reader.Read())
            {
                // Returns at the QuickAccessToolbar closing tag. Each Item found before it appends
                // one entry, built from the item's text, to the toolbar already held.
                if (String.Equals(reader.LocalName, "QuickAccessToolbar"))
                {
                    return;
                }

                if (String.Equals(reader.LocalName, "Item"))
                {
                    _quickAccessToolbar.Items.Add(new PDFSnS.Item(reader.ReadString()));
                }
            }
        }

        /// <summary>
        /// This reparses the restored file itself rather than the path first passed in, and a bad
        /// backup is not restored again.
        /// </summary>
        private void ReCoverAppSettings()
        {
            // Both paths are built by plain concatenation, so PDFSnSAppDataPath has to end with a
            // directory separator for them to land in its Configurations folder.
            string backFile = PDFSnSUtils.PDFSnSAppDataPath + @"Configurations\AppSettingsBackup.xml";
            string configurationFile = PDFSnSUtils.PDFSnSAppDataPath + @"Configurations\AppSettings.xml";

            // On the first run the data folder has no backup yet: the one that ships beside the
            // program is put there.
            if (!File.Exists(backFile))
            {
                Directory.CreateDirectory(PDFSnSUtils.PDFSnSAppDataPath + "Configurations");
                // Runs only when the backup is absent, so no overwrite is needed; it throws if the
                // copy beside the program is missing too.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configurations", "AppSettingsBackup.xml"), backFile);
            }

            // Overwrites the current settings file.
            File.Copy(backFile, configurationFile, true);

            // The finally block clears the flag even when the re-parse throws, so a later
            // ParseAppSettings call can restore again.
            _recovering = true;
            try
            {
                this.ParseAppSettings(configurationFile);
            }
            finally
            {
                _recovering = false;
            }
        }
    }

}
