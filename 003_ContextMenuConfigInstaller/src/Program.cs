/*
 * Updates a key=value configuration file in place. It reads the existing entries, then overlays
 * the handler executable path and context-menu file path derived from the registry install
 * location. Next it overlays any key=value pairs passed on the command line, and finally rewrites
 * the whole file. The order of these steps sets precedence: command-line pairs beat
 * registry-derived values, which beat what the file already held. All state passes through the
 * static dictionaries, and any exception ends in a message box showing its message.
 */
using System;using System.Collections.Generic;using System.Linq;using System.Windows.Forms;using System.IO;using PDFSnSBizRules;using System.Reflection;

namespace ContextMenuConfigInstaller
{
    static class Program
    {
        /// <summary>
        /// Holds the merged settings. It is created by _loadExistingSettings, which must run before
        /// the other steps write into it.
        /// </summary>
        static Dictionary<string, string> _properties = null;
        static Dictionary<string, string> _arguments = null;
        static string _configFileName = "";

        const string PSS_OPERATION_HANDLER_KEY = "HandlerPath";
        const string PSS_OPERATION_HANDLER_NAME = "PDFSnSManager.exe";
        const string PSS_CONTEXT_MENU_FILE_KEY = "ContextMenuFilePath";
        const string PSS_CONTEXT_MENU_FILE_NAME = "PSSContextMenu.dat";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                string settings = null;
                string configFileName = null;
                if (args != null && args.Length >= 1)
                {
                    // args[0] is the config path, and the optional args[1] is a
                    // semicolon-separated override string such as "a=1;b=2".
                    settings = args.Length > 1 ? args[1] : null;
                    configFileName = args[0];
                }
                else
                {
                    // A relative name, so it resolves against the current working directory.
                    configFileName = "ContextMenuConfig.dat";
                }

                // The file must already exist, and the truncating write at the end depends on this
                // check.
                if (string.IsNullOrEmpty(configFileName) || !File.Exists(configFileName))
                {
                    throw new ArgumentException("Specified config file path is either invalid or doesn't exist.");
                }

                _loadExistingSettings(configFileName);

                _addPSSSettingsToProperties();               
                
                // Overrides are applied last so that they replace both loaded and registry-derived
                // values for the same key.
                if (!string.IsNullOrEmpty(settings))
                {
                    _parseArguments(settings);
                    foreach (string key in _arguments.Keys)
                    {
                        _properties[key] = _arguments[key];
                    }
                }

                _writePropertiesToConfigFile(configFileName);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        static void _writePropertiesToConfigFile(string configFileName)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            try
            {
                // FileMode.Truncate empties the existing file and throws if it is missing. Keys
                // are then written one per line as key=value, in dictionary enumeration order.
                fileStream = new FileStream(configFileName, FileMode.Truncate, FileAccess.Write);
                streamWriter = new StreamWriter(fileStream);
                foreach (string key in _properties.Keys)
                {
                    streamWriter.WriteLine(key + "=" + _properties[key]);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Writing properties to config file failed." + ex.Message, ex);
            }
            finally
            {
                if (streamWriter != null)
                {
                    // Closing the writer first flushes its buffered lines into the stream before
                    // the stream itself is closed.
                    streamWriter.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        static void _loadExistingSettings(string configFileName)
        {
            FileStream fileStream = null;
            StreamReader streamReader = null;
            try
            {
                // Any read error is passed on to the caller, so a broken file is not
                // rewritten from a partial dictionary.
                fileStream = new FileStream(configFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite);
                streamReader = new StreamReader(fileStream);
                _properties = new Dictionary<string, string>();

                string line = null;
                while (!streamReader.EndOfStream)
                {
                    line = streamReader.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Only the first '=' separates key from value, so "a=b=c" is stored as a
                        // -> b=c; a duplicate key keeps the later value.
                        string[] pair = line.Split(new char[] { '=' }, 2);
                        // A line without '=' or with an empty key or empty value is skipped, so it
                        // disappears when the file is rewritten.
                        if (pair.Length > 1 && !string.IsNullOrEmpty(pair[0]) && !string.IsNullOrEmpty(pair[1]))
                        {
                            _properties[pair[0]] = pair[1];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Loading existing settings failed." + ex.Message, ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                if (streamReader != null)
                {
                    streamReader.Close();
                }
            }
        }

        static void _parseArguments(string settings)
        {
            if (string.IsNullOrEmpty(settings))
            {
                throw new ArgumentException("Invalid settings to parser.");
            }
            _arguments = new Dictionary<string, string>();
            // Example: "a=1;b=x=y" gives a -> 1 and b -> x=y. An empty segment, such as one after
            // a trailing ';', has an empty key and throws.
            string[] pairs = settings.Split(';');
            foreach (string keyValuePair in pairs)
            {
                string[] pair = keyValuePair.Split(new char[] { '=' }, 2);
                if (string.IsNullOrEmpty(pair[0]) || string.IsNullOrEmpty(pair[1]))
                {
                    throw new ArgumentException("Pair(s) are missing either key or value.");
                }
                // Add throws on a repeated key, so each override key may appear only once in the
                // string.
                _arguments.Add(pair[0], pair[1]);
            }
        }

        /// <summary>
        /// This method checks whether PSS is installed or not.
        /// If program is found, then it loads PDFSnS executable program path
        /// and context menu file path in the dictionary object named _properties.
        /// </summary>
        static void _addPSSSettingsToProperties()
        {
            string installPath = PathManager.InstallPath;
            
            // With no registry install path, any HandlerPath and ContextMenuFilePath entries
            // already in the file are left as they were.
            if(string.IsNullOrEmpty(installPath))
                return;

	    string handlerPath = Path.Combine(installPath, "Bin\\" +PSS_OPERATION_HANDLER_NAME);
            
            string finalHandlerPath = null;

            // The fallback to the PDFManager folder is used without checking that the executable
            // exists there.
            if (!File.Exists(handlerPath))
            {
                finalHandlerPath = Path.Combine(installPath, "PDFManager\\" + PSS_OPERATION_HANDLER_NAME);
            }
            else
            {
                finalHandlerPath = handlerPath;
            }

            // Example: install path C:\Prog gives C:/Prog/Bin/PDFSnSManager.exe when that file
            // exists, with every backslash turned into a forward slash.
            _properties[PSS_OPERATION_HANDLER_KEY] = finalHandlerPath.Replace('\\', '/');

            // %appdata% stays as literal text and is not expanded here, so the file stores the
            // unexpanded variable.
            string contextMenuFilePath = @"%appdata%/" + PDFUtils.CompanyName + "/" + PDFUtils.ApplicationName + @"/Configurations/" + PSS_CONTEXT_MENU_FILE_NAME;

            _properties[PSS_CONTEXT_MENU_FILE_KEY] = contextMenuFilePath.Replace('\\', '/');
        }
    }
}
