/*
 * Starts local S3 and FTP servers once per test class through an xUnit class fixture, then runs
 * OSSUser upload, download, error and listing paths against them. The aliyunOSS and founderOSS
 * types are given a folder under the fixture's temp directory. OssPeers launches both server
 * processes on loopback and blocks until each port accepts connections; its Dispose kills them and
 * deletes the folder. OSSUserLib is referenced through the oss extern alias.
 */
extern alias oss;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using oss::OSSUserLib;
using Xunit;

namespace Tests
{
    /// <summary>Peers for the OSSUser tests on loopback: moto_server (S3) and ftp-srv (FTP), plus a folder for the Aliyun stand-in.</summary>
    public class OssPeers : IDisposable
    {
        /// <summary>
        /// All test files and the FTP root live under this unique folder, which Dispose deletes.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "brabedex-tests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor, so this port is fixed before ftp-srv is
        /// started on it.
        /// </summary>
        public readonly int FtpPort = FreePort();
        private readonly Process _s3, _ftp;

        public OssPeers()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "ftp"));
            // The S3 server listens on the port given in the S3ServiceURL app setting.
            int s3Port = new Uri(ConfigurationManager.AppSettings["S3ServiceURL"]).Port;
            _s3 = Start("moto_server", "-H 127.0.0.1 -p " + s3Port);
            _ftp = Start("ftp-srv", "ftp://127.0.0.1:" + FtpPort + " --root \"" + Path.Combine(Dir, "ftp") + "\" --username ftpuser --password ftppass --pasv-url 127.0.0.1");
            WaitFor(s3Port);
            WaitFor(FtpPort);
        }

        internal static int FreePort()
        {
            // Binding port 0 makes the system choose a free port, which is read and then released
            // for the caller to use.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static Process Start(string file, string args)
        {
            var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            // Empty handlers combined with asynchronous reads drain both redirected pipes, so a
            // server writing a lot of output is not blocked by a full buffer.
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            return p;
        }

        private static void WaitFor(int port)
        {
            for (int i = 0; ; i++)
            {
                // Retries the connection every 100 ms. After 300 failed tries, about 30 seconds,
                // the filter no longer matches and the SocketException fails the fixture.
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) when (i < 300) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            foreach (var p in new[] { _s3, _ftp })
            {
                // Kill throws InvalidOperationException for a process that has already exited, and
                // that case is ignored.
                try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
            }
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>OSSUser over the three back ends, FtpUser's login failure, AliyunOSSUser's multipart upload.</summary>
    public class OSSUserTests : IClassFixture<OssPeers>
    {
        private readonly OssPeers _peers;

        public OSSUserTests(OssPeers peers)
        {
            _peers = peers;
        }

        private string NewFile(string name, int size)
        {
            var bytes = new byte[size];
            // Seeding with the size makes the bytes the same every time for a given size.
            new Random(size).NextBytes(bytes);
            string path = Path.Combine(_peers.Dir, name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        private OSSUser Create(string type, string password)
        {
            if (type == "ftp")
                return new OSSUser(type, "ftpuser", password, "127.0.0.1", _peers.FtpPort.ToString());
            // Other types get a path under the fixture folder and "reviews" as the last two
            // arguments.
            return new OSSUser(type, "ak", password, Path.Combine(_peers.Dir, "oss"), "reviews");
        }

        [Theory]
        [InlineData("aliyunOSS")]
        [InlineData("founderOSS")]
        [InlineData("ftp")]
        public void UploadThenDownload_GivesBackTheSameBytes(string type)
        {
            string local = NewFile(type + ".pdf", 5000), back = local + ".back";
            OSSUser user = Create(type, "ftppass");
            // 0 is the success result for both upload and download.
            Assert.Equal(0, user.UploadFile(local, type + ".pdf"));
            Assert.Equal(0, user.DownloadFile(type + ".pdf", back));
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(back));
        }

        [Fact]
        public void MissingSettingsOrUnknownType_GiveMinusTwo()
        {
            string local = NewFile("missing.pdf", 10);
            // -2 comes from an empty fourth argument, an empty fifth argument, or a type not
            // handled, such as s3.
            Assert.Equal(-2, new OSSUser("aliyunOSS", "ak", "sk", "", "reviews").UploadFile(local, "a.pdf"));
            Assert.Equal(-2, new OSSUser("founderOSS", "ak", "sk", "", "").DownloadFile("a.pdf", local));
            Assert.Equal(-2, new OSSUser("ftp", "ftpuser", "ftppass", "127.0.0.1", "").UploadFile(local, "a.pdf"));
            Assert.Equal(-2, new OSSUser("s3", "ak", "sk", "x", "reviews").UploadFile(local, "a.pdf"));
        }

        [Fact]
        public void FtpLoginWithWrongPassword_Fails()
        {
            string local = NewFile("login.pdf", 10), log = "";
            // A wrong password gives -1 and sets the log text to the login error.
            Assert.Equal(-1, new FtpUser("127.0.0.1", _peers.FtpPort.ToString(), "ftpuser", "wrong").UpLoadFile(local, "/login.pdf", ref log));
            Assert.Equal("err name or password", log);
            Assert.Equal(-1, Create("ftp", "wrong").DownloadFile("login.pdf", local + ".back"));
        }

        [Fact]
        public void AliyunPartsUpload_ReportsProgressAndReadsBack()
        {
            // 250000 bytes in 100 KB parts: three parts, progress 0, 40, 81, 100.
            string local = NewFile("big.pdf", 250000), back = local + ".back";
            // The bucket name "parts" keeps these keys apart from the other tests' buckets.
            var aliyun = new AliyunOSSUser(Path.Combine(_peers.Dir, "oss"), "ak", "sk", "parts");
            var console = new StringWriter();
            TextWriter old = Console.Out;
            // Progress is written to Console, so output is captured and restored in finally.
            Console.SetOut(console);
            try { Assert.Equal(0, aliyun.PartsUpload(local, "big.pdf")); }
            finally { Console.SetOut(old); }
            Assert.Contains("Progress: 40%", console.ToString());
            // UlProgress keeps the last value reached, 100.
            Assert.Equal(100, aliyun.UlProgress);
            Assert.Equal(new[] { "big.pdf" }, aliyun.ListFiles());

            Assert.Equal(0, aliyun.StreamDownload("big.pdf", back));
            Assert.Equal(File.ReadAllBytes(local), File.ReadAllBytes(back));

            // A bucket holding more keys than one listing page is listed and emptied whole.
            var many = new AliyunOSSUser(Path.Combine(_peers.Dir, "oss"), "ak", "sk", "many");
            string small = NewFile("small.pdf", 10);
            Console.SetOut(console);
            try
            {
                // 101 keys, more than one listing page holds.
                for (int i = 0; i < 101; i++)
                    Assert.Equal(0, many.PartsUpload(small, i + ".pdf"));
            }
            finally { Console.SetOut(old); }
            // ListFiles must follow the paging to return all 101 keys.
            Assert.Equal(101, many.ListFiles().Count);
            // DeleteFiles returns true and leaves the bucket empty, across every page.
            Assert.True(many.DeleteFiles());
            Assert.Empty(many.ListFiles());
        }
    }
}
