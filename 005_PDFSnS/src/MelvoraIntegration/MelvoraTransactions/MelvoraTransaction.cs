using System;
using System.Linq;
using Com.Dallanix.ADSS.Client.API.GoSign.Protocol;
using Com.Dallanix.ADSS.Client.API.GoSign;
using Com.Dallanix.ADSS.Client.API.Multipart;
using Com.Dallanix.ADSS.Client.API.Util;
using NLog;

namespace PDFSnS.MelvoraIntegration.MelvoraTransactions
{
    /// <summary>
    /// Base for one request/reply exchange with the signing service. A derived class builds
    /// _request, fills _response and the result flags, and invokes SendReceiveFinished when done.
    /// </summary>
    public abstract class MelvoraTransaction
    {
        #region Data Members

        /// <summary>
        /// Each transaction is expected to create the request.
        /// </summary>
        protected GoSignRequest _request;
        /// <summary>
        /// Each transaction is expected to create the response.
        /// </summary>
        protected GoSignResponse _response;
        /// <summary>
        /// This member is maintained to track the status of the transaction.
        /// </summary>
        protected MelvoraTransactionStatus _transactionStatus;


        /// <summary>
        /// This holds the error code, in case of failure of response.
        /// </summary>
        protected string _errorCode;
        /// <summary>
        /// This hold the error message, in case of failure of response.
        /// </summary>
        protected string _errorMessage;
        /// <summary>
        /// The request Id of the request.
        /// </summary>
        protected string _requestId;

        /// <summary>
        /// Holds the Result-Major value from the Server Signing Response
        /// </summary>
        protected bool _resultMajor;

        /// <summary>
        /// Holds the Result-Minor value from the Server Signing Response
        /// </summary>
        protected bool _resultMinor;

        /// <summary>
        /// This member is used to track the nature of the transaction. If this member is true the transaction is supposed to be executed asynchronously, otherwise synchronously.
        /// The value is updated when transaction execution starts.
        /// </summary>
        protected bool _executeAsynchronously;

        /// <summary>
        /// This delegate is called when the transaction is finished. It should be assigned to handle SendReceiveFinished event.
        /// </summary>
        protected SendReceiveFinishedDelegate _sendReceiveFinished;

        /// <summary>
        /// Set once in the constructor and never null afterwards, so derived classes can log
        /// without checking.
        /// </summary>
        protected NLog.Logger _logger;

        #endregion
        #region Public
        /// <summary>
        /// Implement in each of the derived classes.
        /// </summary>    
        /// <param name="bExecuteAsynchronously"></param>
        public abstract void SendReceive(bool bExecuteAsynchronously);


        /// <summary>
        /// This property retrieves the failure message, if any, as returned by the server.
        /// </summary>
        public string ResultMessage
        {
            get
            {
                // Before SendReceive has produced a reply there is nothing to read, so an empty
                // string comes back instead of null.
                if (_response != null)
                    return _response.GetResultMessage();

                return string.Empty;
            }
        }

        /// <summary>
        /// This property retrieves the value of Result-Major as returned by the server.
        /// </summary>
        public bool ResultMajor { get { return _resultMajor; } }
        /// <summary>
        /// This property retrieves the value of Result-Minor as returned by the server.
        /// </summary>
        public bool ResultMinor { get { return _resultMinor; } }

        /// <summary>
        /// This property indicates the delegate which can be subscribed to be invoked when the transaction is finished. It should be used with the asynchronous execution of a transaction.
        /// </summary>
        public SendReceiveFinishedDelegate SendReceiveFinished
        {
            get
            {
                return _sendReceiveFinished;
            }
            set
            {
                _sendReceiveFinished = value;
            }
        }


        /// <summary>
        /// This delegate indicates the method that will called when a transaction is finished. This is suppose be invoked only in case of an asynchronous execution of the transaction.
        /// </summary>
        /// <param name="transObj">The transaction object so that appropriate actions can be performed depending upon the type of transaction.</param>
        public delegate void SendReceiveFinishedDelegate(MelvoraTransaction transObj);


        /// <summary>
        /// Creates a new transaction. It should be used to be called only from the derived classes.
        /// </summary>
        /// <param name="logger">The logger used by the transaction.</param>
        public MelvoraTransaction(NLog.Logger logger)
        {
            // Rejecting a null logger here lets every transaction step log without a null check.
            if (logger == null)
            {
                throw new ArgumentException("logger cannot be null in transaction.");
            }
            _logger = logger;
        }
        #endregion
        #region protected 
        /// <summary>
        /// docId is accepted but does not appear in the name; the time stamp down to milliseconds
        /// keeps names apart. For example ("Request", "Sign") at 14:05:09.123 on 3 March gives
        /// "PSS-MelvoRaRequest-Sign-Mar03_140509123_.xml".
        /// </summary>
        protected static string _createLogFileName(string docId, string taskDescription, string requestResponseString)
        {
            // The month part comes from the current culture, so the file name can differ between
            // machine locales.
            string fileName =  "PSS-MelvoRa" + requestResponseString + "-" + taskDescription + "-" + DateTime.Now.ToString("MMMdd_HHmmssfff_") + ".xml";
            return fileName;
        }
        #endregion
    }
}
