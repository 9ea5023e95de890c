/*
 * Runs a Win32 named-pipe server that collects one client's UTF-16 messages into a list.
 * ReceiveListOfStrings creates the pipe and waits for a client. It then loops, reading a message
 * and writing a fixed acknowledgement back, until a read fails or returns nothing or a write falls
 * short. The handle shared in PipePtr is then flushed, disconnected and closed, so each call
 * creates a new pipe instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using NLog;

namespace PDFSnSLib {
  public class PSSPipeServerWrapper {
    /// <summary>
    /// Bytes for the read buffer and for both pipe buffers; 4096 bytes hold up to 2048 UTF-16
    /// characters.
    /// </summary>
    private const int PipeBufferSize = 4096;
    private string PipeName = String.Format(@"{0}{1}",
      PSSService.PipeNameDefinitionPrefix, PSSService.PipeNameDefinitionSufix);
    private IntPtr PipePtr;
    public List<String> ReceiveListOfStrings() {
      CreatePipe();
      // Returns null rather than an empty list when no client connects, and ConnectClient has
      // already closed the handle in that case.
      if (!ConnectClient())
        return null;
      List<string> strings = new List<string>();
      try {
        byte[] InpPipeBuffer = new byte[PipeBufferSize];
        byte[] OutPipeBuffer;
        while (true) {
          String receivedMessage;
          uint BytesReceived;
          uint BytesWriten;
          uint nInBufferSize = PipeBufferSize;
          if (!PipeNative.ReadFile(PipePtr,
            InpPipeBuffer, nInBufferSize, out BytesReceived, IntPtr.Zero) || BytesReceived == 0) {
            break;
          }
          // Decodes only the bytes read and strips trailing NUL characters, so a client's
          // terminating zero never reaches the list.
          receivedMessage = System.Text.Encoding.Unicode.GetString(InpPipeBuffer, 0, (int)BytesReceived).TrimEnd(new Char[] { '\0' });
          Console.WriteLine(@"Reciving {0} bytes: ""{1}""", BytesReceived, receivedMessage);
          strings.Add(receivedMessage);
          receivedMessage = @"Message has been received";
          OutPipeBuffer = System.Text.Encoding.Unicode.GetBytes(receivedMessage);
          uint nOutBufferSize = (uint)OutPipeBuffer.Length;
          // Treats a false return and a short write alike as failure, and either one ends the
          // loop.
          if (!PipeNative.WriteFile(PipePtr,
            OutPipeBuffer, nOutBufferSize, out BytesWriten, IntPtr.Zero) || nOutBufferSize != BytesWriten) {
            Console.WriteLine(@"AddReply(): WriteFile returned GetLastError = {0}", PipeNative.GetLastError());
            break;
          } else {
            Console.WriteLine(@"""{1}"" message has been successfully sent.", BytesWriten,
              receivedMessage.TrimEnd(new Char[] { '\0' }));
          }
        }
      } catch (Exception) {
      } finally {
        // Runs whether the loop ends normally or by an exception, which is swallowed, so the
        // strings gathered so far are still returned.
        DisconnectClient();
      }
      return strings;
    }
    void DisconnectClient() {
      PipeNative.FlushFileBuffers(PipePtr);
      PipeNative.DisconnectNamedPipe(PipePtr);
      PipeNative.CloseHandle(PipePtr);
    }
    bool ConnectClient() {
      Console.WriteLine("Waiting for client connection");
      if (!PipeNative.ConnectNamedPipe(PipePtr, IntPtr.Zero)) {
        // ERROR_PIPE_CONNECTED means the client connected before this call, which counts as
        // success.
        if (PipeNative.GetLastError() != PipeNative.ERROR_PIPE_CONNECTED) {
          Console.WriteLine("Error: ConnectNamedPipe() failed with GetLastError = {0}", PipeNative.GetLastError());
          PipeNative.CloseHandle(PipePtr);
          return false;
        }
      }
      return true;
    }
    private void CreatePipe() {
      // No security attributes: the pipe gets the default DACL, as the apps' NamedPipeServerStream
      // does, so only this user (and the system and administrators) may write to it or create
      // another instance of it.
      IntPtr sa = IntPtr.Zero;
      this.PipePtr =
        PipeNative.CreateNamedPipe(
          this.PipeName, PipeOpenMode.PIPE_ACCESS_DUPLEX,
          PipeMode.PIPE_WAIT | PipeMode.PIPE_READMODE_MESSAGE | 
          PipeMode.PIPE_TYPE_MESSAGE,
          255, /* unlimited instances */ PipeBufferSize,
          PipeBufferSize, 0, sa
        );
      // A value of -1 is INVALID_HANDLE_VALUE; this failure is only logged and raises no
      // exception.
      if (this.PipePtr.ToInt32() == -1) {
        Console.WriteLine("CreateNamedPipe(\"{0}\") failed, GLE={1}.",
          PipeName, PipeNative.GetLastError());
      } else {
        Console.WriteLine("Pipe {0} has been successfully created.", PipeName);
      }
    }
  }
}
