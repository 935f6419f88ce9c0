/*
 * Thin HttpWebRequest wrappers for GET, JSON POST, multipart upload and download. Every request is
 * built by Create, which applies the timeout and attaches the saved login token header when one is
 * stored, and text replies are read back by Read as UTF-8. Each public method catches failures and
 * logs them with the tag or URL. On failure it returns an empty string, or for downloads a status
 * code or -1, so callers must treat empty as failure.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Founder.Proofread.Log;

namespace BrabeDex.Common
{
    /// <summary>
    /// 访问服务端：请求头带上已保存的登录令牌（UserLogin/AuthToken）；失败时返回空串
    /// </summary>
    public static class Http
    {
        /// <summary>
        /// 登录令牌的请求头名
        /// </summary>
        public const string TokenHeader = "token";

        private static HttpWebRequest Create(string url, string method, int timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // ReadWriteTimeout is set too because Timeout covers only getting the response and
            // request stream, not reads and writes on those streams.
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            // The token is read from settings on each request, so a new login takes effect on the
            // next call.
            string token = FileSetting.GetSetting("UserLogin", "AuthToken");
            if (!string.IsNullOrEmpty(token))
                request.Headers[TokenHeader] = token;
            return request;
        }

        private static string Read(HttpWebRequest request)
        {
            // GetResponse throws WebException for error status codes, which the callers' catch
            // blocks turn into their failure results.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        public static string HttpGetRequest(string url, int timeout = 30000, string tag = "")
        {
            try
            {
                return Read(Create(url, "GET", timeout));
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo(string.Format("{0} GET {1} 失败：{2}", tag, url, ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike HttpGetRequest, tag is required and comes before the optional timeout.
        /// </summary>
        public static string HttpPostRequest(string url, string data, string tag, int timeout = 30000)
        {
            try
            {
                HttpWebRequest request = Create(url, "POST", timeout);
                request.ContentType = "application/json;charset=UTF-8";
                byte[] body = Encoding.UTF8.GetBytes(data ?? string.Empty);
                // ContentLength must be set before GetRequestStream and counts UTF-8 bytes, not
                // string characters.
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                return Read(request);
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo(string.Format("{0} POST {1} 失败：{2}", tag, url, ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// 以 multipart/form-data（字段 file）上传文件，返回服务端的应答
        /// </summary>
        public static string HttpDataStreamPost(string url, string file, bool showProgress)
        {
            return Upload(url, file, false);
        }

        /// <summary>
        /// 大文件重传：分块发送，不在内存中缓存整个文件
        /// </summary>
        public static string HttpDataStreamPostAgain(string url, string file, bool showProgress)
        {
            return Upload(url, file, true);
        }

        private static string Upload(string url, string file, bool chunked)
        {
            try
            {
                // A fresh GUID boundary is very unlikely to occur inside the file bytes.
                string boundary = "----" + Guid.NewGuid().ToString("N");
                byte[] head = Encoding.UTF8.GetBytes(string.Format(
                    "--{0}\r\nContent-Disposition: form-data; name=\"file\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n",
                    boundary, Path.GetFileName(file)));
                byte[] tail = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
                // Chunked uploads get ten minutes (600000 ms), buffered ones 100 seconds.
                HttpWebRequest request = Create(url, "POST", chunked ? 600000 : 100000);
                request.ContentType = "multipart/form-data; boundary=" + boundary;
                using (FileStream fs = File.OpenRead(file))
                {
                    if (chunked)
                    {
                        // Chunked transfer with write buffering off streams the file straight out,
                        // so no length is needed up front.
                        request.SendChunked = true;
                        request.AllowWriteStreamBuffering = false;
                    }
                    else
                    {
                        // The length is the exact sum of all parts; the tail is always 44 bytes,
                        // so a 1000-byte file with a 150-byte head sends 1194.
                        request.ContentLength = head.Length + fs.Length + tail.Length;
                    }
                    using (Stream stream = request.GetRequestStream())
                    {
                        // Parts go out in order: part header, raw file bytes, closing boundary.
                        stream.Write(head, 0, head.Length);
                        fs.CopyTo(stream);
                        stream.Write(tail, 0, tail.Length);
                    }
                }
                return Read(request);
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo(string.Format("上传文件{0}到{1}失败：{2}", file, url, ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// 下载文件，成功返回0，否则返回HTTP状态码或-1
        /// </summary>
        public static int HttpDownload(string url, string localFile, bool showProgress)
        {
            try
            {
                HttpWebRequest request = Create(url, "GET", 100000);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream fs = File.Create(localFile))
                {
                    stream.CopyTo(fs);
                }
                return 0;
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                Logger.LogAppInfo(string.Format("下载{0}失败：{1}", url, ex.Message));
                return (int)((HttpWebResponse)ex.Response).StatusCode;
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo(string.Format("下载{0}失败：{1}", url, ex.Message));
                return -1;
            }
        }
    }
}
