// FTP 上传下载（FtpUser 与 OSSUser 使用），基于 FtpWebRequest；返回 0 成功，-2 用户名或密码错误，-1 其他失败
using System.IO;
using System.Net;

namespace FileOperation
{
    public class Ftp
    {
        private readonly string _host;
        private readonly string _port;
        private readonly string _user;
        private readonly string _password;
        /// <summary>
        /// Reset at the start of every transfer and set only after a transfer succeeds.
        /// </summary>
        private string _ftpPath = "";

        public Ftp(string host, string port, string user, string password)
        {
            _host = host;
            _port = port;
            _user = user;
            _password = password;
        }

        /// <summary>
        /// 最近一次成功传输的完整 FTP 路径（ftp://主机:端口/路径），失败时为空
        /// </summary>
        public string GetFtpPath()
        {
            return _ftpPath;
        }

        /// <summary>
        /// A failure to open the local file is not a WebException, so it propagates to the caller
        /// instead of returning a code.
        /// </summary>
        public int Upload(string localPath, string remotePath)
        {
            _ftpPath = "";
            FtpWebRequest request = Create(remotePath, WebRequestMethods.Ftp.UploadFile);
            try
            {
                using (var fs = File.OpenRead(localPath))
                using (var rs = request.GetRequestStream())
                    fs.CopyTo(rs);
                // Getting and closing the response completes the upload, and an error reply
                // surfaces here as a WebException.
                request.GetResponse().Close();
            }
            catch (WebException e)
            {
                return Fail(e);
            }
            _ftpPath = request.RequestUri.ToString();
            return 0;
        }

        public int Download(string remotePath, string localPath)
        {
            _ftpPath = "";
            FtpWebRequest request = Create(remotePath, WebRequestMethods.Ftp.DownloadFile);
            try
            {
                // The local file is created only after the response opens, so a rejected request
                // creates no new file.
                using (var response = request.GetResponse())
                using (var rs = response.GetResponseStream())
                using (var fs = File.Create(localPath))
                    rs.CopyTo(fs);
            }
            catch (WebException e)
            {
                return Fail(e);
            }
            _ftpPath = request.RequestUri.ToString();
            return 0;
        }

        // FTP 路径一律用 /，Windows 下 Path.Combine 拼出的 \ 也换成 /
        private FtpWebRequest Create(string remotePath, string method)
        {
            var request = (FtpWebRequest)WebRequest.Create("ftp://" + _host + ":" + _port + "/" + remotePath.Replace('\\', '/').TrimStart('/'));
            request.Method = method;
            request.Credentials = new NetworkCredential(_user, _password);
            request.UseBinary = true;
            // Binary mode keeps the bytes unchanged. With KeepAlive off, the control connection
            // closes after each request.
            request.KeepAlive = false;
            return request;
        }

        private static int Fail(WebException e)
        {
            var response = e.Response as FtpWebResponse;
            // Only a 530 NotLoggedIn reply maps to -2. No response at all, such as a connection
            // failure, or any other status gives -1.
            return response != null && response.StatusCode == FtpStatusCode.NotLoggedIn ? -2 : -1;
        }
    }
}
