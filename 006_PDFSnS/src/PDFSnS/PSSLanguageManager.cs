using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PDFSnS
{
    /// <summary>
    /// Serves the user interface texts of the current language. Each language is one UTF-8 file
    /// Languages\&lt;name&gt;.lng beside the program, one KEY=Text line per text; the text is
    /// everything after the first '=', spaces included. The choice is not kept across runs:
    /// every run starts in English.
    /// </summary>
    public class PSSLanguageManager
    {
        private static readonly PSSLanguageManager _instance = new PSSLanguageManager();

        private readonly string _folder =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages");

        private string _currentLanguage;

        private Dictionary<string, string> _texts;

        private PSSLanguageManager()
        {
            CurrentLanguage = "English";
        }

        public static PSSLanguageManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The text of the key in the current language; a key without text returns the key
        /// itself.
        /// </summary>
        public string this[string key]
        {
            get
            {
                string text;
                return _texts.TryGetValue(key, out text) ? text : key;
            }
        }

        /// <summary>
        /// The name of the current language file. Setting it loads that file; a name without a
        /// file leaves every key without text.
        /// </summary>
        public string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                Dictionary<string, string> texts = new Dictionary<string, string>();
                string path = Path.Combine(_folder, value + ".lng");
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        int pos = line.IndexOf('=');
                        if (pos > 0)
                            texts[line.Substring(0, pos)] = line.Substring(pos + 1);
                    }
                }
                _texts = texts;
                _currentLanguage = value;
            }
        }

        /// <summary>
        /// The names of the language files present, sorted.
        /// </summary>
        public string[] Languages
        {
            get
            {
                if (!Directory.Exists(_folder))
                    return new string[0];
                string[] files = Directory.GetFiles(_folder, "*.lng");
                string[] names = new string[files.Length];
                for (int i = 0; i < files.Length; i++)
                    names[i] = Path.GetFileNameWithoutExtension(files[i]);
                Array.Sort(names, StringComparer.OrdinalIgnoreCase);
                return names;
            }
        }
    }
}
