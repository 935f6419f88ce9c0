using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BrabeDex.Common;
using Xunit;

namespace Tests
{
    /// <summary>The settings and the HTTP rules of BrabeDex.Common that the add-in and the PDF client rest on.</summary>
    public class CommonTests : IDisposable
    {
        private readonly string _pluginName = PluginName._pluginName;

        public CommonTests()
        {
            PluginName._pluginName = "BrabeDexTest" + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            try { Directory.Delete(Path.GetDirectoryName(FileSetting.destPath.TrimEnd(Path.DirectorySeparatorChar)), true); } catch { }
            PluginName._pluginName = _pluginName;
        }

        [Fact]
        public void Settings_SeededFromDefault_PersistedAndPerUser()
        {
            // 首次读取时由 DefaultSetting.xml 生成用户配置
            Assert.Equal("127.0.0.1:18080", FileSetting.GetSetting("ReviewProperty", "HttpHost"));
            Assert.Equal("true", FileSetting.GetSystemSetting("Validate"));
            Assert.Equal("", FileSetting.GetSetting("UserLogin", "NoSuchKey"));

            FileSetting.SetSetting("UserLogin", "AuthToken", "t1");
            FileSetting.SetSystemSetting("BrowserPath", "/usr/bin/x");
            string text = File.ReadAllText(Path.Combine(FileSetting.destPath, FileSetting.SettingFileName));
            Assert.Contains("t1", text);
            Assert.Equal("/usr/bin/x", FileSetting.GetSetting(StringDefinition.SystemPropertyKey, "BrowserPath"));
            FileSetting.DeleteSystemSetting("BrowserPath");
            Assert.Equal("", FileSetting.GetSystemSetting("BrowserPath"));

            // 审校项按用户保存，未设置的用户取默认值
            string seeded = FileSetting.GetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey);
            FileSetting.SetSetting("UserLogin", "userId", "u1");
            FileSetting.SetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey, "逻辑检查");
            Assert.Equal("逻辑检查", FileSetting.GetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey));
            FileSetting.SetSetting("UserLogin", "userId", "u2");
            Assert.Equal(seeded, FileSetting.GetUserCheckSetting("ReviewProperty", StringDefinition.PDFItemsCheckKey));
        }

        [Fact]
        public void Http_SendsStoredToken_AndAnswersEmptyOnFailure()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
                listener.Start();
                Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                        byte[] answer = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + ":" + ctx.Request.Headers[Http.TokenHeader] + ":" + body);
                        ctx.Response.OutputStream.Write(answer, 0, answer.Length);
                        ctx.Response.Close();
                    }
                });
                FileSetting.SetSetting("UserLogin", "AuthToken", "abc");
                string url = string.Format("http://127.0.0.1:{0}/book-review-api/api/book/getUserReviewLimit", port);
                Assert.Equal("GET:abc:", Http.HttpGetRequest(url, 5000, "test"));
                Assert.Equal("POST:abc:{\"a\":1}", Http.HttpPostRequest(url, "{\"a\":1}", "test"));
            }
            Assert.Equal("", Http.HttpGetRequest(string.Format("http://127.0.0.1:{0}/", port), 2000, "test"));
        }
    }
}
