/*
 * Records one PDF sign or seal operation as plain read/write properties with no validation: when
 * it ran, who signed, which file, what was done and whether it succeeded.
 */
using System;

namespace PDFSnSBizRules
{
    public class HistoryItem
    {

        #region ENUMS
      /// <summary>
      /// Explicit values; SignAndSeal is its own value, not Sign combined with Seal as flags.
      /// </summary>
      public enum PDFSnSAction
        {
            Sign = 0,
            Seal = 1,
            SignAndSeal = 2,
        }
        public enum PDFSnSActionStatus
        {
            Success = 0,
            Failure = 1,
        }

        #endregion

        private DateTime _OpreationTime;
        private string _SignerName = null;        
        private string _FileName;
        private string _FilePath;
        /// <summary>
        /// A new item reads as Sign with Success until set, because both enums put those at 0, the
        /// field default.
        /// </summary>
        private PDFSnSAction _Action;
        private PDFSnSActionStatus _Status;
        
        
        #region GET SET
        /// <summary>
        /// Holds DateTime.MinValue until assigned.
        /// </summary>
        public DateTime OperationTime
        { 
            get {return _OpreationTime;}
            set { _OpreationTime = value;}
        }
        public string SignerName
        { 
            get { return _SignerName; }
            set { _SignerName = value; }
        }
        public string FileName
        { get {return _FileName;}
            set { _FileName = value;}
        }
        public string FilePath
        { get { return _FilePath; }
            set { _FilePath = value; }
        }
        public  PDFSnSAction Action
        { 
            get { return _Action; }
            set { _Action = value; }
        }
        public PDFSnSActionStatus Status
        { 
            get { return _Status; }
            set { _Status = value; }
        }

        #endregion
    }
}
