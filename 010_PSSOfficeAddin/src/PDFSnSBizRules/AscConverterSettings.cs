/*
 * Keeps an in-memory key/value copy of an XML settings file under the roaming application-data
 * folder and writes it back on demand. A single instance is created lazily and loads the file's
 * entry elements into a static dictionary on first request. The indexer reads and changes that
 * dictionary, ReloadSettings refreshes it from disk, and SaveSettings rewrites the whole file from
 * it. Nothing is loaded or saved unless the file already exists, and GetBooleanValue reads a
 * stored value as a number and treats anything above zero as true.
 */
using NLog;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using NLog.Config;
using NLog.Targets;

namespace PDFSnSBizRules
{
    public class AscConverterSettings
    {
        private Logger _logger;
        #region statics
        /// <summary>
        /// Path captured at construction and used by LoadSettings and ReloadSettings; it stays
        /// empty when the file was missing at that moment.
        /// </summary>
        private static string _ascConverterFilePath = null;
        /// <summary>
        /// Static and shared by the single instance; LoadSettings clears and refills it, and
        /// SaveSettings writes out every pair it holds.
        /// </summary>
        private static Dictionary<string, string> _settings = new Dictionary<string, string>();
        private static AscConverterSettings _instance;
        #endregion
        /// <summary>
        /// Implement indexer to pass new values dynamically.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string this[string key]
        {
            // A missing or null key is caught and read as an empty string, so a caller cannot tell
            // an absent key from an empty value.
            get
            {
                try
                {
                    return _settings[key];
                }
                catch (Exception)
                {
                    return "";
                }
            }
            set
            {
                try
                {
                    if (_settings.ContainsKey(key))
                    {
                        // Null and empty values are both stored as String.Empty; an existing key
                        // is overwritten, a new one is added, and nothing reaches disk until
                        // SaveSettings runs.
                        _settings[key] = String.IsNullOrEmpty(value) ? String.Empty : value;
                    }
                    else
                    {
                        _settings.Add(key, String.IsNullOrEmpty(value) ? String.Empty : value);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug(ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
        }

        private AscConverterSettings()
        {
            // Assigning LogManager.Configuration below replaces the process-wide NLog setup with
            // this single Debug-and-above file rule.
            LoggingConfiguration _config = new LoggingConfiguration();
            // file target
            FileTarget fileTarget = new FileTarget();
            _config.AddTarget("file", fileTarget);

            fileTarget.FileName = "${specialfolder:ApplicationData}/Dallanix/PDF Sign&Seal/Logs/PrintProperties.log";
            fileTarget.Layout = "${longdate}> ${logger}> ${level} >>>>> ${message}";

            LoggingRule rule2 = new LoggingRule("*", LogLevel.Debug, fileTarget);
            _config.LoggingRules.Add(rule2);
            NLog.LogManager.Configuration = _config;
            _logger = LogManager.GetLogger("AscConverterSettings");
            _ascConverterFilePath = GetAscConverterXmlPath();
            // Without the file the instance is still returned with an empty dictionary, so every
            // lookup yields an empty string.
            if (String.IsNullOrEmpty(_ascConverterFilePath))
            {
                _logger.Error("AscConverter config file path not available, " + _ascConverterFilePath);
                return;
            }
            LoadSettings();
        }

        public static AscConverterSettings Instance
        {
            get
            {
                // Built on first access and reused afterwards; the constructor performs the first
                // load.
                if (_instance == null)
                {
                    _instance = new AscConverterSettings();
                }
                return _instance;
            }
        }

        private void LoadSettings()
        {
            _logger.Debug("LoadSettings() - AscConSettings");
            XmlDocument _xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external resources such as DTDs referenced by
            // the file.
            _xmlDoc.XmlResolver = null;
            _xmlDoc.Load(_ascConverterFilePath);
            XmlNodeList _entries = _xmlDoc.GetElementsByTagName("entry");
            _logger.Debug("now parsing entries one by one.");
            // Clearing first makes the dictionary mirror the file; a duplicate key or an entry
            // lacking a key attribute throws partway, leaving only the entries read so far.
            _settings.Clear();
            foreach (XmlNode _node in _entries)
            {
                _settings.Add(_node.Attributes["key"].Value, _node.InnerText);
            }
        }

        public void ReloadSettings()
        {
            LoadSettings();
        }

        public void SaveSettings()
        {
            _logger.Debug("Save settings.");
            // The path is looked up again here, so saving only happens when the file still exists
            // at this moment.
            string xmlConfigFPath = GetAscConverterXmlPath();
            if (String.IsNullOrEmpty(xmlConfigFPath)) { _logger.Error("AscConverter config file path not available, " + xmlConfigFPath); return; }
            XmlDocument _xmlDoc = new XmlDocument();
            XmlDeclaration _xmlDecl = _xmlDoc.CreateXmlDeclaration("1.0", "UTF-16", null);
            _xmlDoc.AppendChild(_xmlDecl);
            // Builds the same Options root with keyed entry elements that LoadSettings reads back.
            XmlElement _xmlRoot = _xmlDoc.CreateElement("Options");
            XmlNode _parent = _xmlDoc.AppendChild(_xmlRoot);
            XmlElement _entry;
            foreach (KeyValuePair<string, string> _setting in _settings)
            {
                _entry = _xmlDoc.CreateElement("entry");
                _entry.SetAttribute("key", _setting.Key);
                _entry.InnerText = String.IsNullOrEmpty(_setting.Value) ? String.Empty : _setting.Value;
                _parent.AppendChild(_entry);
            }
            try
            {
                _xmlDoc.Save(xmlConfigFPath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static string GetAscConverterXmlPath()
        {
            string xmlConfigFPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // For an application-data folder of <AppData> this gives
            // <AppData>\AscConverter\AscConverter.xml; an empty string means the file is absent.
            xmlConfigFPath = xmlConfigFPath + "\\AscConverter\\AscConverter.xml";
            if (File.Exists(xmlConfigFPath))
                return xmlConfigFPath;
            return "";
        }
        
        public string DumpSettings()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kvp in _settings)
            {
                // One "key = value" line per entry, in the dictionary's enumeration order.
                sb.Append(kvp.Key + " = " + kvp.Value + Environment.NewLine);
            }
            return sb.ToString();
        }

        #region conversion utilities
        private int _stringToInt(string sValue)
        {
            // Empty or null counts as 0 and text that int.Parse rejects counts as -1, so both read
            // as false in GetBooleanValue.
            if (String.IsNullOrEmpty(sValue)) { return (int)0; }
            try
            {
                return int.Parse(sValue);
            }
            catch (Exception)
            {
                return (int)-1;
            }
        }

        public bool GetBooleanValue(string key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            // For example "1" or "5" give true, while "0", "", a missing key or "yes" (parsed to
            // -1) give false.
            if(_stringToInt(this[key]) > 0)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
