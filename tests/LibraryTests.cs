/*
 * Tests small logging, hashing and log-file helpers directly, without Word. NewFolder, also used
 * by the other test classes, gives each caller a new empty folder under the system temp path.
 * ReadShared opens log files with read-write sharing, so it can read a file that a logger may
 * still hold open.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>The logging, encryption and log helper libraries.</summary>
    public class LibraryTests
    {
        internal static string NewFolder()
        {
            // A GUID without dashes gives a folder name that no other test or run uses.
            string dir = Path.Combine(Path.GetTempPath(), "brabedex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void FrameWorkLogging_WritesItsFilesAndRaisesUiEvent()
        {
            string marker = Guid.NewGuid().ToString();
            FrameWork.Logging.Log.Info(marker);
            // Log writes log.txt next to the test assemblies.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt");
            // Each entry is tagged with the method that called Log.
            Assert.Contains("Tests.LibraryTests." + nameof(FrameWorkLogging_WritesItsFilesAndRaisesUiEvent) + "\r\n" + marker, ReadShared(log));

            string dir = NewFolder();
            FrameWork.Logging.LogByPath.Exception("by path " + marker, new InvalidOperationException("boom"), dir);
            // A write to another folder in between shows that each call goes to the path it is
            // given, and the next call returns to the first folder.
            FrameWork.Logging.LogByPath.Info("elsewhere", NewFolder());
            FrameWork.Logging.LogByPath.Info("back " + marker, dir);
            string text = ReadShared(Path.Combine(dir, "log.txt"));
            Assert.Contains("by path " + marker, text);
            Assert.Contains("boom", text);
            Assert.Contains("back " + marker, text);

            // Braces in the message and the exception text are written as they stand.
            FrameWork.Logging.Log.Exception("{\"id\":1}", new InvalidOperationException("{x}"), "page={0}", 2);
            // The braces in the message and in the exception are not treated as format items; only
            // the parameter text takes the format arguments.
            Assert.Contains("{\"id\":1}\r\nSystem.InvalidOperationException: {x}", ReadShared(log));
            FrameWork.Logging.LogByPath.Exception("{\"id\":2}", new InvalidOperationException("{y}"), "page={0}", dir, 3);
            // The parameter block follows the exception text, with page={0} filled from the last
            // argument, 3.
            Assert.Contains("System.InvalidOperationException: {y}\r\nparameter:\r\npage=3", ReadShared(Path.Combine(dir, "log.txt")));

            object seen = null; System.Drawing.Color color = System.Drawing.Color.Empty;
            FrameWork.Logging.UiLogEvent handler = (o, c) => { seen = o; color = c; };
            // The handler is removed in finally, so a failing call cannot leave it attached to the
            // static event for later tests.
            FrameWork.Logging.UiLog._uiLogEvent += handler;
            try { FrameWork.Logging.UiLog.Error("bad"); }
            finally { FrameWork.Logging.UiLog._uiLogEvent -= handler; }
            Assert.Equal("bad", seen);
            // Error entries are raised with red as their colour.
            Assert.Equal(System.Drawing.Color.Red, color);
        }

        private static string ReadShared(string path)
        {
            // FileShare.ReadWrite lets the read succeed while the logger keeps the file open for
            // writing.
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs)) return sr.ReadToEnd();
        }

        [Fact]
        public void ProofreadLogger_AppendsInfoAndThrownExceptionsToLoggerTxt()
        {
            // Until a folder is set, Logger.txt lies beside the assemblies.
            string marker = Guid.NewGuid().ToString();
            Founder.Proofread.Log.Logger.LogAppInfo(marker);
            // Logger.txt is written in GB2312, so it is read with that encoding for the text to
            // match.
            Assert.Contains(marker, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logger.txt"), Encoding.GetEncoding("gb2312")));

            string dir = NewFolder();
            // SetLogPath returns true for the existing folder, and the entries after it go to
            // Logger.txt there.
            Assert.True(Founder.Proofread.Log.LogCommon.SetLogPath(dir));
            Founder.Proofread.Log.Logger.LogAppInfo("app info line");
            try { throw new InvalidOperationException("thrown here"); }
            catch (Exception e) { Founder.Proofread.Log.Logger.LogException(e); }
            // An exception that was never thrown has no Source and is skipped.
            Founder.Proofread.Log.Logger.LogException(new Exception("never thrown"));

            string text = File.ReadAllText(Path.Combine(dir, "Logger.txt"), Encoding.GetEncoding("gb2312"));
            Assert.Contains("app info line", text);
            Assert.Contains("异常信息：thrown here", text);
            Assert.DoesNotContain("never thrown", text);
        }

        [Fact]
        public void Encryption_GivesMd5HexOfTextAndFile()
        {
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FrameWork.Common.Encryption.Encrypt("abc"));
            string file = Path.Combine(NewFolder(), "data.bin");
            byte[] bytes = Encoding.UTF8.GetBytes("file content");
            File.WriteAllBytes(file, bytes);
            // The expected hash is computed here in the same form, lowercase hex without dashes.
            // The text case above checks the MD5 of "abc" in that form.
            string expected = BitConverter.ToString(MD5.Create().ComputeHash(bytes)).Replace("-", "").ToLower();
            Assert.Equal(expected, FrameWork.Common.Encryption.md5(file));
            // A missing file gives an empty string rather than an exception.
            Assert.Equal(string.Empty, FrameWork.Common.Encryption.md5(file + ".missing"));
        }

        [Fact]
        public void MathTypeLogHelper_AppendsLinesAndDeletes()
        {
            string file = Path.Combine(NewFolder(), "mt.log");
            MathType.Helper.LogHelper.Log(file, "first");
            MathType.Helper.LogHelper.Log(file, "second");
            // Two calls leave exactly the two lines separated by CRLF, with no trailing newline.
            Assert.Equal("first\r\nsecond", File.ReadAllText(file));
            MathType.Helper.LogHelper.Del(file);
            Assert.False(File.Exists(file));
        }
    }
}
