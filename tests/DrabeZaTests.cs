using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using DrabeZa;
using Xunit;

namespace PDFSnS.Tests
{
    [Collection("CurrentDirectory")]
    public class DrabeZaTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "drabeza-" + Guid.NewGuid().ToString("N"));
        private readonly string _oldFolder = Directory.GetCurrentDirectory();

        public DrabeZaTests()
        {
            Directory.CreateDirectory(_folder);
            Directory.SetCurrentDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_oldFolder);
            Directory.Delete(_folder, true);
        }

        private static void RunMain()
        {
            typeof(InstallationManager).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void Main_RunsTheInstallerInTheCurrentFolderSilently()
        {
            string installer = Path.Combine(_folder, "PDFSign&SealMake.exe");
            File.WriteAllText(installer, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/installer-args.txt\"\n");
            File.SetAttributes(installer, FileAttributes.Normal);
            System.Diagnostics.Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();

            RunMain();

            Assert.Equal("/verysilent /norestart", File.ReadAllText(Path.Combine(_folder, "installer-args.txt")).Trim());
        }

        [Fact]
        public void Main_WithoutInstaller_RunsNothing()
        {
            RunMain();

            Assert.Empty(Directory.GetFileSystemEntries(_folder));
        }

        [Fact]
        public void Download_SavesTheUrlToTheDestinationPath()
        {
            byte[] content = new byte[100000];
            new Random(1).NextBytes(content);
            var listener = new HttpListener();
            System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                try
                {
                    HttpListenerContext context = listener.GetContext();
                    context.Response.ContentLength64 = content.Length;
                    context.Response.OutputStream.Write(content, 0, content.Length);
                    context.Response.Close();
                }
                catch (HttpListenerException)
                {
                    // Stopped without a request: the assertion below reports it.
                }
            });
            server.Start();

            string path;
            bool downloaded = InstallationManager.Download(out path, "http://127.0.0.1:" + port + "/setup-" + port + ".exe");
            bool served = server.Join(30000);
            listener.Stop();
            Assert.True(served);

            Assert.True(downloaded);
            Assert.Equal(content, File.ReadAllBytes(path));
            File.Delete(path);
        }
    }
}
