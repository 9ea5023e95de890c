/*
 * Keeps one shared preferences object that is read from the user's XML file and written back to
 * it. The Preferences getter loads the file on first use. Load first creates the user's file, when
 * it is missing, by copying the PSSPreferences.xml that sits beside the program, and then
 * deserializes it. Save writes the current object over the file. Both methods wrap any failure in
 * their own exception type and keep the original as the inner exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using PDFSnS.XML;

namespace PDFSnSBizRules
{
    /// <summary>
    /// The user's preferences (Configurations\PSSPreferences.xml in the application's data folder).
    /// The first Load copies the preferences that ship beside the program.
    /// </summary>
    public class PreferencesSingleton
    {
        private static readonly PreferencesSingleton instance = new PreferencesSingleton();
        /// <summary>
        /// Built once and shared by Load and Save.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(PDFSnSPreferences));
        private PDFSnSPreferences preferences;

        public static PreferencesSingleton Instance
        {
            get { return instance; }
        }

        public static string PreferencesPath
        {
            get { return PDFUtils.PDFSnSAppDataPath + @"Configurations\PSSPreferences.xml"; }
        }

        /// <summary>The preferences, loaded on first use.</summary>
        public PDFSnSPreferences Preferences
        {
            get
            {
                if (preferences == null)
                    Load();
                return preferences;
            }
        }

        /// <summary>
        /// Each call replaces the held object, so any changes that were not saved are discarded.
        /// </summary>
        public void Load()
        {
            try
            {
                if (!File.Exists(PreferencesPath))
                {
                    // Cuts the path at its last separator to get the folder, e.g. "...\PDF
                    // Sign&Seal\Configurations". CreateDirectory does nothing when the folder
                    // already exists.
                    Directory.CreateDirectory(PreferencesPath.Substring(0, PreferencesPath.LastIndexOfAny(new[] { '\\', '/' })));
                    // The copy is made only while the user's file is missing. A missing shipped
                    // file makes File.Copy throw, and that surfaces as
                    // PreferencesLoadingException.
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSSPreferences.xml"), PreferencesPath);
                }
                using (FileStream stream = File.OpenRead(PreferencesPath))
                    preferences = (PDFSnSPreferences)serializer.Deserialize(stream);
            }
            catch (Exception ex)
            {
                throw new PreferencesLoadingException(ex.Message, ex);
            }
        }

        public void Save()
        {
            try
            {
                // Going through Preferences loads the file first if nothing is held yet.
                // FileMode.Create truncates an existing file, so no old text is left after the new
                // content.
                using (FileStream stream = new FileStream(PreferencesPath, FileMode.Create))
                    serializer.Serialize(stream, Preferences);
            }
            catch (Exception ex)
            {
                throw new PreferencesSavingException(ex.Message, ex);
            }
        }
    }

    public class PreferencesLoadingException : Exception
    {
        public PreferencesLoadingException(string message, Exception inner) : base(message, inner) { }
    }

    public class PreferencesSavingException : Exception
    {
        public PreferencesSavingException(string message, Exception inner) : base(message, inner) { }
    }
}
