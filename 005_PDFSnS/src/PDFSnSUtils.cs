using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Management;
using System.Security.Cryptography.X509Certificates;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// Names, paths and system details that the main program uses. Paths and names are the shared
    /// ones of PDFUtils; the system details describe the machine in the log header.
    /// </summary>
    public static class PDFSnSUtils
    {
        /// <summary>Adds a row to a dialog's two-column layout: the label (if any), then the control.</summary>
        public static void AddRow(System.Windows.Forms.TableLayoutPanel table, string label, System.Windows.Forms.Control control)
        {
            int row = table.RowCount++;
            table.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            if (label != null)
                table.Controls.Add(new System.Windows.Forms.Label { Text = label, AutoSize = true, Anchor = System.Windows.Forms.AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// The id that the program passes to the library's licence check with every operation.
        /// </summary>
        private static string _sVerificationID = "YOUR_VERIFICATION_ID";

        public enum OfficeApp
        {
            Word,
            Excel,
            PowerPoint
        }

        public static string ApplicationName
        {
            get { return PDFUtils.ApplicationName; }
        }

        /// <summary>
        /// The application's data folder; it ends with a backslash.
        /// </summary>
        public static string PDFSnSAppDataPath
        {
            get { return PDFUtils.PDFSnSAppDataPath; }
        }

        public static string InstallPath
        {
            get { return PDFUtils.InstallPath; }
        }

        public static string PSSVerificationID
        {
            get { return _sVerificationID; }
        }

        public static string OperatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static string Runtime
        {
            get { return "CLR " + Environment.Version; }
        }

        private static bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix; }
        }

        /// <summary>
        /// One name per processor: from WMI on Windows, from /proc/cpuinfo elsewhere.
        /// </summary>
        public static string[] CpuName
        {
            get
            {
                List<string> names = new List<string>();
                if (IsUnix)
                {
                    foreach (string line in File.ReadAllLines("/proc/cpuinfo"))
                    {
                        if (line.StartsWith("model name"))
                            names.Add(line.Substring(line.IndexOf(':') + 1));
                    }
                }
                else
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name FROM Win32_Processor"))
                    {
                        foreach (ManagementObject cpu in searcher.Get())
                            names.Add(cpu["Name"].ToString());
                    }
                }
                return names.ToArray();
            }
        }

        /// <summary>
        /// The installed memory in MB: from WMI on Windows, from /proc/meminfo elsewhere.
        /// </summary>
        public static string RamSize
        {
            get
            {
                ulong bytes = 0;
                if (IsUnix)
                {
                    foreach (string line in File.ReadAllLines("/proc/meminfo"))
                    {
                        // "MemTotal:       16314112 kB"
                        if (line.StartsWith("MemTotal:"))
                            bytes = ulong.Parse(line.Substring(9).Trim().Split(' ')[0]) * 1024;
                    }
                }
                else
                {
                    using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem"))
                    {
                        foreach (ManagementObject system in searcher.Get())
                            bytes = Convert.ToUInt64(system["TotalPhysicalMemory"]);
                    }
                }
                return (bytes / (1024 * 1024)) + " MB";
            }
        }

        /// <summary>
        /// The version of an installed Office application, from its registered ProgID
        /// (for example "16" from Word.Application.16); "Not Found" when it is not registered.
        /// </summary>
        public static string GetOfficeApplicationVersion(OfficeApp app)
        {
            using (RegistryKey curVer = Registry.ClassesRoot.OpenSubKey(app + @".Application\CurVer"))
            {
                string progId = curVer == null ? null : curVer.GetValue(null) as string;
                if (string.IsNullOrEmpty(progId))
                    return "Not Found";
                return progId.Substring(progId.LastIndexOf('.') + 1);
            }
        }

        public static void GetVersionIfo(out string version, out string build)
        {
            PDFUtils.GetVersionIfo(out version, out build);
        }

        public static string FromDateToString(DateTime date)
        {
            return date.ToString();
        }

        /// <summary>
        /// The folder that the collaboration requests and responses are logged to; it ends with a
        /// backslash and is created when missing.
        /// </summary>
        public static string MelvoraLogDirectoryPath()
        {
            string path = PDFSnSAppDataPath + @"Logs\Melvora\";
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The batch manager: Bin\PDFSnSManager.exe under the install folder, else
        /// PDFManager\PDFSnSManager.exe.
        /// </summary>
        public static string PSSManagerPath()
        {
            string pssManagerPath = Path.Combine(InstallPath, "Bin", "PDFSnSManager.exe");
            if (!File.Exists(pssManagerPath))
                pssManagerPath = Path.Combine(InstallPath, "PDFManager", "PDFSnSManager.exe");
            return pssManagerPath;
        }

        /// <summary>
        /// The signer's certificate that the preferences name, from the current user's store.
        /// </summary>
        public static X509Certificate2 ToCert(this DefaultSignerAlias alias)
        {
            return PDFUtils.ToCert(alias);
        }

        /// <summary>
        /// The pages that a signature position covers, numbered from 1.
        /// </summary>
        public static int[] GetPagesSelectedForSignig(SignaturePosition position, int pageCount)
        {
            switch (position.Page)
            {
                case SignaturePosition.PageType.All:
                    return Enumerable.Range(1, pageCount).ToArray();
                case SignaturePosition.PageType.First:
                    return new[] { 1 };
                case SignaturePosition.PageType.Last:
                    return new[] { pageCount };
            }
            return position.Pages ?? new int[0];
        }

        /// <summary>
        /// The bounds of a control on a zoomed page panel, in the page's own coordinates.
        /// </summary>
        public static Rectangle GetBoundsAccordingToZoomFactor(Rectangle bounds, RectangleF defaultPageRect, PanelEx page)
        {
            float x = defaultPageRect.Width / page.Width;
            float y = defaultPageRect.Height / page.Height;
            return Rectangle.Round(new RectangleF(bounds.X * x, bounds.Y * y, bounds.Width * x, bounds.Height * y));
        }
    }
}
