/*
 * Locates the install folder of a client application by reading its path from the local-machine
 * registry. GetCalneNexInstallDirectory takes the registry key name from the PrinterName setting
 * in AscConverterSettings and reads its "Client application" value. When that yields nothing, it
 * hands over to Registry64, which retries under a fixed key name in the default view and then in
 * the 64-bit registry view. The 64-bit read opens keys through RegOpenKeyEx with a WOW64 flag and
 * wraps the raw handle in a RegistryKey built by reflection. Every failure ends in an empty
 * string, which callers treat as not installed.
 */
using System;
using Microsoft.Win32;
using NLog;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ComponentModel;
using PDFSnSBizRules;

namespace PSSOfficeAddin
{
    class PathManager
    {
        public static string GetCalneNexInstallDirectory(Logger logger)
        {
            // A null logger returns empty straight away, since every step below logs through it.
            if (logger == null) { return String.Empty; }
            // This starting value is overwritten from the settings before it is used.
            string _installedPrinterName = "PDF Sign&Seal Make";
	        try
	        {
                AscConverterSettings settings = AscConverterSettings.Instance;
                _installedPrinterName = settings["PrinterName"];
                logger.Debug("PrinterName: " + _installedPrinterName);
                // With no printer name there is no key to look under, so the search stops here
                // without trying the fallback.
                if (String.IsNullOrEmpty(_installedPrinterName)) { return string.Empty; }
                logger.Debug("Looking for registry: HKLM\\Software\\" + _installedPrinterName);
                RegistryKey localMachineParent = Registry.LocalMachine;
                // From a 32-bit process this ordinary open sees the redirected 32-bit view of the
                // registry; a missing key gives null rather than an exception.
                RegistryKey localMachine = localMachineParent.OpenSubKey(@"Software\" + _installedPrinterName);
                string clientAppPath = "";
                if (localMachine != null)
                {                    
                    // The cast throws if the value is not a string, and the catch below turns that
                    // into an empty result.
                    clientAppPath =(string)localMachine.GetValue("Client application");
                    logger.Debug("First attempt: " + clientAppPath);
                }
                if (String.IsNullOrEmpty(clientAppPath)) { clientAppPath = Registry64.GetCalneNexClientAppPath(logger); }
                logger.Debug("Client application path: " + clientAppPath);
                if (String.IsNullOrEmpty(clientAppPath)) { return String.Empty; } //no path found. we can't continue.
                // Keeps only the folder; for example a value of C:\App\client.exe gives C:\App.
                return Path.GetDirectoryName(clientAppPath);
	        }
	        catch (Exception ex)
	        {
                logger.Debug("Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
                return string.Empty;
	        }
        }

        private string GetPSSInstallPath()
        {
            try
            {
                RegistryKey HKLM = Registry.LocalMachine;
                HKLM = HKLM.OpenSubKey(@"Software\Dallanix\PDFSignNSeal\settings");
                return (string)HKLM.GetValue("InstallPath");
            }
            catch (Exception)
            {
                return String.Empty;
            }
        }

        private class Registry64
        {
            [DllImport("advapi32.dll", CharSet = CharSet.Auto)]
            public static extern int RegOpenKeyEx(IntPtr hKey, string subKey,
                int ulOptions, int samDesired, out int phkResult);

            private static RegistryKey _openSubKey(RegistryKey parentKey, string subKeyName, bool writable, RegWow64Options options)
            {
                // A null parent, or one whose handle reads as zero, yields null rather than an
                // exception.
                if (parentKey == null || _getRegistryKeyHandle(parentKey) == IntPtr.Zero)
                    return null;

                int rc, handle;
                // The rights value is combined with the WOW64 option into one access mask for
                // RegOpenKeyEx.
                int rights = (int)RegistryRights.ReadKey;

                if (writable)
                    rights = (int)RegistryRights.WriteKey;

                rc = RegOpenKeyEx(_getRegistryKeyHandle(parentKey), subKeyName, 0, rights | (int)options, out handle);

                // A non-zero return, such as for a key that does not exist, becomes a
                // Win32Exception that callers must catch.
                if (rc != 0)
                    throw new Win32Exception("Exception encountered opening registry key.");

                RegistryKey key = _pointerToRegistryKey((IntPtr)handle, writable, false);
                return key;
            }

            private static IntPtr _getRegistryKeyHandle(RegistryKey registryKey)
            {
                Type type = typeof(RegistryKey);
                // Reads RegistryKey's non-public hkey field by reflection; DangerousGetHandle
                // hands back the raw handle without adding a reference to it.
                FieldInfo fieldInfo = type.GetField("hkey",
                                  BindingFlags.NonPublic | BindingFlags.Instance);
                SafeHandle safeHandle = (SafeHandle)fieldInfo.GetValue(registryKey);
                IntPtr handle = safeHandle.DangerousGetHandle();
                return handle;
            }

            private static RegistryKey _pointerToRegistryKey(IntPtr hKey, bool writable, bool ownsHandle)
            {
                // Create a new Registry key using the private constructor using the 
                // following constructor SafeRegistryHandle(IntPtr preexistingHandle, bool ownsHandle).
                FieldInfo info = typeof(RegistryKey).GetField("hkey",
                    BindingFlags.NonPublic | BindingFlags.Instance);
                // The handle type is found by name in the assembly that defines
                // SafeHandleZeroOrMinusOneIsInvalid, and ownsHandle is passed on unchanged.
                object safeRegistryHandle = typeof(Microsoft.Win32.SafeHandles.SafeHandleZeroOrMinusOneIsInvalid).Assembly.
                    GetType("Microsoft.Win32.SafeHandles.SafeRegistryHandle").
                    GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new Type[] { typeof(IntPtr), typeof(bool) }, null).
                    Invoke(new object[] { hKey, ownsHandle });

                // The new RegistryKey wraps that handle with the given writable flag, so GetValue
                // and further _openSubKey calls work on it like on any key.
                RegistryKey result = (RegistryKey)typeof(Microsoft.Win32.RegistryKey).
                    GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new Type[] { safeRegistryHandle.GetType(), typeof(bool) }, null).
                    Invoke(new object[] { safeRegistryHandle, writable });

                return result;
            }

            private enum RegistryRights
            {
                ReadKey = 131097,
                WriteKey = 131078
            }

            /// <summary>
            /// KEY_WOW64_64KEY asks for the 64-bit registry view and KEY_WOW64_32KEY for the 32-bit
            /// one, whatever the bitness of the calling process.
            /// </summary>
            private enum RegWow64Options
            {
                None = 0,
                KEY_WOW64_64KEY = 0x0100,
                KEY_WOW64_32KEY = 0x0200
            }
            private string _getWindowsProductId()
            {
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey HKLM_software = HKLM.OpenSubKey("SOFTWARE");
                RegistryKey HKLM_software_ms = HKLM_software.OpenSubKey("Microsoft");
                RegistryKey HKLM_software_ms_winNT = HKLM_software_ms.OpenSubKey("Windows NT");
                RegistryKey HKLM_software_ms_winNT_currVer = HKLM_software_ms_winNT.OpenSubKey("CurrentVersion");
                string ProductId = (string)HKLM_software_ms_winNT_currVer.GetValue("ProductId") ?? string.Empty;
                if (ProductId == string.Empty)
                {
                    RegistryKey HKLM_software64 = _openSubKey(Registry.LocalMachine, @"SOFTWARE", false, RegWow64Options.KEY_WOW64_64KEY);
                    RegistryKey _HKLM_software_ms = _openSubKey(HKLM_software64, @"Microsoft", false, RegWow64Options.KEY_WOW64_64KEY);
                    RegistryKey _HKLM_software_ms_winNT = _openSubKey(_HKLM_software_ms, @"Windows NT", false, RegWow64Options.KEY_WOW64_64KEY);
                    RegistryKey _HKLM_software_ms_winNT_currVer = _openSubKey(_HKLM_software_ms_winNT, @"CurrentVersion", false, RegWow64Options.KEY_WOW64_64KEY);
                    ProductId = (string)_HKLM_software_ms_winNT_currVer.GetValue("ProductId") ?? string.Empty;
                }
                return ProductId;
            }

            public static string GetCalneNexClientAppPath(Logger logger)
            {
                logger.Debug("GetCalneNexClientAppPath()");
                RegistryKey HKLM = Registry.LocalMachine;
                RegistryKey HKLM_software = HKLM.OpenSubKey("SOFTWARE");
                // This second attempt uses a fixed key name rather than the configured printer
                // name, and still reads the default view.
                RegistryKey HKLM_software_ascPrinter = HKLM_software.OpenSubKey("PDF Sign&Seal Make");
                string clientAppPath = "";
                if (HKLM_software_ascPrinter != null)
                {
                    clientAppPath = (string)HKLM_software_ascPrinter.GetValue("Client application") ?? string.Empty;
                }
                logger.Debug("2nd attempt: " + clientAppPath);
                // The 64-bit view is tried key by key only when both earlier reads gave nothing.
                if (String.IsNullOrEmpty(clientAppPath))
                {
                    try
                    {
                        logger.Debug("Opening WOW HKLM\\SW");
                        RegistryKey HKLM_software64 = _openSubKey(Registry.LocalMachine, @"SOFTWARE", false, RegWow64Options.KEY_WOW64_64KEY);
                        logger.Debug("Opening WOW HKLM\\SW\\PDF Sign&Seal Make");
                        HKLM_software_ascPrinter = _openSubKey(HKLM_software64, @"PDF Sign&Seal Make", false, RegWow64Options.KEY_WOW64_64KEY);
                        logger.Debug("Opening WOW HKLM\\SW\\PDF Sign&Seal Make\\Client app");
                        clientAppPath = (string)HKLM_software_ascPrinter.GetValue("Client application") ?? string.Empty;
                    }
                    catch (Exception ex)
                    {
                        logger.Debug("Exception: " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    logger.Debug("3rd attempt: " + clientAppPath);
                }
                return clientAppPath;
            }
        }
    }
}
