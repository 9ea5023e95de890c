using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using PDFSnS.XML;
using PDFSnSLib;
using PDFSnSLib.Policy;

namespace PDFSnSBizRules
{
    /// <summary>Paths, names and document checks that all the programs share.</summary>
    public static class PDFUtils
    {
        public const string ApplicationName = "PDF Sign&Seal";

        private static string BaseRegistryKey
        {
            get { return Is64Bit() ? @"Software\Wow6432Node\Dallanix\PDFSignNSeal\settings" : @"Software\Dallanix\PDFSignNSeal\settings"; }
        }

        private static string Setting(string name)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(BaseRegistryKey))
                return key == null ? null : (string)key.GetValue(name);
        }

        /// <summary>The company the installer registered; "Dallanix" where nothing was installed.</summary>
        public static string CompanyName
        {
            get { return Setting("CompanyName") ?? "Dallanix"; }
        }

        /// <summary>The installation folder; where nothing was installed, the parent of the running
        /// program's folder when that is named Bin (the build's layout), else the program's folder.</summary>
        public static string InstallPath
        {
            get
            {
                DirectoryInfo bin = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                return Setting("InstallPath") ?? (bin.Name == "Bin" ? bin.Parent.FullName : bin.FullName);
            }
        }

        /// <summary>The application's data folder; it ends with a backslash.</summary>
        public static string PDFSnSAppDataPath
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + CompanyName + @"\" + ApplicationName + @"\"; }
        }

        public static bool Is64Bit()
        {
            return IntPtr.Size == 8;
        }

        public static bool IsPathAbsolute(string path)
        {
            return Path.IsPathRooted(path);
        }

        public static bool IsPathRelative(string path)
        {
            return !IsPathAbsolute(path);
        }

        public static string GetCompleteAbsolutePath(string directory, string relativePath)
        {
            return Path.GetFullPath(Path.Combine(directory, relativePath));
        }

        /// <summary>The date in the format that a date field of a signature appearance names.</summary>
        public static string GetTypeDate(string dateType, DateTime time)
        {
            return PDFSnSManager.PDFDateToString(time, (SigningDateTextObject.DateFormat)Enum.Parse(typeof(SigningDateTextObject.DateFormat), dateType));
        }

        /// <summary>The version and the build of the running program.</summary>
        public static void GetVersionIfo(out string version, out string build)
        {
            Version v = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
            version = v.Major + "." + v.Minor;
            build = v.Build.ToString();
        }

        /// <summary>The description of a file type, as the system registers it.</summary>
        public static string GetFileType(string extension)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(extension))
            {
                string progId = key == null ? null : key.GetValue(null) as string;
                using (RegistryKey type = progId == null ? null : Registry.ClassesRoot.OpenSubKey(progId))
                {
                    if (type != null && type.GetValue(null) is string description)
                        return description;
                }
            }
            return extension.TrimStart('.').ToUpperInvariant() + " File";
        }

        public static int GetPageCount(string path)
        {
            return new PdfDocument(path, null).NumberOfPages;
        }

        public static List<SignatureField> EnumerateSignatureFields(string path)
        {
            return PDFSnSManager.EnumerateSignatueFields(path, null);
        }

        /// <summary>The signer's certificate that the preferences name, from the current user's store.</summary>
        public static X509Certificate2 ToCert(DefaultSignerAlias alias)
        {
            return new WindowsSigner(alias.Value).SignerCert;
        }

        /// <summary>A document can be sealed unless it is encrypted already.</summary>
        public static bool CanBeSealed(string path)
        {
            return new PdfDocument(path, null).EncryptionType == PdfDocument.EncryptType.NotEncrypted;
        }

        /// <summary>A document can be signed unless it is encrypted or certified against any change.</summary>
        public static bool CanBeSigned(string path, ref string error)
        {
            PdfDocument document = new PdfDocument(path, null);
            if (document.EncryptionType != PdfDocument.EncryptType.NotEncrypted)
                error = "The document is encrypted.";
            else if (document.CertificationLevel == PdfDocument.CertifyLevel.NoChangesAllowed)
                error = "The document is certified and allows no changes.";
            else
                return true;
            return false;
        }

        /// <summary>As CanBeSigned; signing into existing fields also needs a blank signature field.</summary>
        public static bool CanBeSigned(string path, SigningSettings settings, ref string error)
        {
            if (!CanBeSigned(path, ref error))
                return false;
            if (settings.PDFSignatureSettings.Signature.SignatureField.Type == SignatureFieldType.Existing
                && !new PdfDocument(path, null).HasBlankSignatureFields)
            {
                error = "The document has no blank signature field.";
                return false;
            }
            return true;
        }
    }
}
