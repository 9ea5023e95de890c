/*
 * Locates the installed application's settings through the local-machine registry. The settings
 * key path is chosen by process bitness, and the install folder and company name are read as
 * values under that key. The company name then feeds a per-user roaming application-data folder
 * path. Each getter reopens the registry key on every access rather than caching it.
 */
using System;using Microsoft.Win32;using System.Collections.Generic;using System.ComponentModel;using System.Drawing;using System.Data;using System.Windows.Forms;using System.Text;using System.Reflection;

namespace ContextMenuConfigInstaller
{
    public class PathManager
    {
        /// <summary>
        /// Used as the last folder segment of PDFSnSAppDataPath.
        /// </summary>
        public static string ApplicationName = "PDF Sign&Seal";

        #region Public Methods

        /// <summary>
        /// PDF Sign&Seal Installation path
        /// </summary>
        public static string InstallPath
        {
            get
            {
                RegistryKey registryKey = Registry.LocalMachine;
                // OpenSubKey returns null when the key is absent, which this getter turns into a
                // null install path instead of an exception.
                registryKey = registryKey.OpenSubKey(BaseRegistryKey);
                if (registryKey == null)
                {
                    return null;
                }
                return (string)registryKey.GetValue("InstallPath");
            }
        }

        public static string BaseRegistryKey
        {
            get
            {
                string baseRegistryKey = null;

                // A 64-bit process (8-byte pointers) looks under Wow6432Node, where 32-bit
                // registry entries appear to 64-bit code, while a 32-bit process uses the plain
                // path.
                if (Is64Bit())
                {
                    baseRegistryKey = @"Software\Wow6432Node\Dallanix\PDFSignNSeal\settings";
                }
                else
                {
                    baseRegistryKey = @"Software\Dallanix\PDFSignNSeal\settings";
                }

                return baseRegistryKey;

            }
        }

        public static bool Is64Bit()
        {
            return IntPtr.Size == 8;
        }

        public static string PDFSnSAppDataPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + CompanyName + @"\" + ApplicationName + @"\";
            }
        }

        public static string CompanyName
        {
            get
            {
                RegistryKey registryKey = Registry.LocalMachine;
                registryKey = registryKey.OpenSubKey(BaseRegistryKey);
                return (string)registryKey.GetValue("CompanyName");
            }
        }

        #endregion

    }
}
