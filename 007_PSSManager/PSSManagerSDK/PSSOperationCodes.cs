using System;
using System.Text;

namespace PSSManagerSDK
{
    /// <summary>
    /// The set of operations the manager performs on its documents. Two encodings: the digit set
    /// of the main program's PSSOperationCodeManager (1 sign, 2 seal, 3 sign and seal, 4 open,
    /// 5 e-mail, 6 add blank fields; e.g. 35) and the bit flags of ToInt32 (the context menu's
    /// flags: 1 create, 2 sign, 4 seal, 8 open, 16 e-mail, then 32 add blank field, 64 file sign,
    /// 128 file sign and encrypt).
    /// </summary>
    public class PSSOperationCodes
    {
        public const int OpCreatePDF = 1;
        public const int OpSignPDF = 2;
        public const int OpSealPDF = 4;
        public const int OpOpenPDF = 8;
        public const int OpEmailPDF = 16;
        public const int OpAddBlankField = 32;
        public const int OpFileSign = 64;
        public const int OpFileSignNEncrypt = 128;

        public bool CreatePDF;
        public bool SignPDF;
        public bool SealPDF;
        public bool OpenPDF;
        public bool EmailPDF;
        public bool AddBlankField;
        public bool FileSign;
        public bool FileSignNEncrypt;

        public PSSOperationCodes(bool createPDF, bool signPDF, bool sealPDF, bool openPDF, bool emailPDF, bool addBlankField, bool fileSign, bool fileSignNEncrypt)
        {
            CreatePDF = createPDF;
            SignPDF = signPDF;
            SealPDF = sealPDF;
            OpenPDF = openPDF;
            EmailPDF = emailPDF;
            AddBlankField = addBlankField;
            FileSign = fileSign;
            FileSignNEncrypt = fileSignNEncrypt;
        }

        /// <summary>
        /// Reads a code from the command line: digitFormat true reads the digit set, false the
        /// bit flags of ToInt32. A code that is no number sets nothing.
        /// </summary>
        public PSSOperationCodes(string code, bool digitFormat)
        {
            int value;
            if (!int.TryParse(code == null ? null : code.Trim(), out value))
                return;
            if (digitFormat)
            {
                string digits = Math.Abs(value).ToString();
                bool signNSeal = digits.IndexOf('3') >= 0;
                SignPDF = signNSeal || digits.IndexOf('1') >= 0;
                SealPDF = signNSeal || digits.IndexOf('2') >= 0;
                OpenPDF = digits.IndexOf('4') >= 0;
                EmailPDF = digits.IndexOf('5') >= 0;
                AddBlankField = digits.IndexOf('6') >= 0;
            }
            else
            {
                CreatePDF = (value & OpCreatePDF) != 0;
                SignPDF = (value & OpSignPDF) != 0;
                SealPDF = (value & OpSealPDF) != 0;
                OpenPDF = (value & OpOpenPDF) != 0;
                EmailPDF = (value & OpEmailPDF) != 0;
                AddBlankField = (value & OpAddBlankField) != 0;
                FileSign = (value & OpFileSign) != 0;
                FileSignNEncrypt = (value & OpFileSignNEncrypt) != 0;
            }
        }

        /// <summary>Signing or sealing is asked for (the operations that need the licence).</summary>
        public bool hasPrimaryOperations()
        {
            return SignPDF || SealPDF;
        }

        public int ToInt32()
        {
            return (CreatePDF ? OpCreatePDF : 0) | (SignPDF ? OpSignPDF : 0) | (SealPDF ? OpSealPDF : 0)
                | (OpenPDF ? OpOpenPDF : 0) | (EmailPDF ? OpEmailPDF : 0) | (AddBlankField ? OpAddBlankField : 0)
                | (FileSign ? OpFileSign : 0) | (FileSignNEncrypt ? OpFileSignNEncrypt : 0);
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Create={0}, Sign={1}, Seal={2}, Open={3}, Email={4}, AddBlankField={5}, FileSign={6}, FileSignNEncrypt={7}",
                CreatePDF, SignPDF, SealPDF, OpenPDF, EmailPDF, AddBlankField, FileSign, FileSignNEncrypt);
            return sb.ToString();
        }
    }
}
