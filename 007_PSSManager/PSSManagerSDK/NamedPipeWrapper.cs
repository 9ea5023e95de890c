using System;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;

namespace PSSManagerSDK.ColorpilotHandler
{
    /// <summary>
    /// The pipe between the printer handler (client, sends the finished job) and the manager
    /// (server, waits for it).
    /// </summary>
    public class NamedPipeWrapper
    {
        public const string PipeName = "PSSManagerPrintJobPipe";

        /// <summary>How long the handler tries to reach a waiting manager.</summary>
        private const int ConnectTimeout = 2000;

        /// <summary>Manager side: blocks until the printer handler reports a job.</summary>
        public PrintJobInfo WaitForPrintingToFinish()
        {
            using (NamedPipeServerStream pipe = new NamedPipeServerStream(PipeName, PipeDirection.In))
            {
                pipe.WaitForConnection();
                MemoryStream received = new MemoryStream();
                pipe.CopyTo(received);
                received.Position = 0;
                return (PrintJobInfo)new BinaryFormatter().Deserialize(received);
            }
        }

        /// <summary>Handler side: false when no manager is waiting on the pipe.</summary>
        public bool SendConversionStateToManager(PrintJobInfo info)
        {
            try
            {
                MemoryStream data = new MemoryStream();
                new BinaryFormatter().Serialize(data, info);
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out))
                {
                    pipe.Connect(ConnectTimeout);
                    pipe.Write(data.ToArray(), 0, (int)data.Length);
                    pipe.Flush();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
