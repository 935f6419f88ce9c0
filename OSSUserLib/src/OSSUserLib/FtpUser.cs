/*
 * Transfers single files over FTP with the Ftp class, using the host, port, user name and password
 * stored at construction. Each call builds a new Ftp object, so calls share no connection and need
 * no order. Empty paths return -1 before connecting. All overloads return 0 or -1. The ref log
 * overloads set log to "null file", "no", "err name or password" (when Ftp returns -2), "ok" or
 * "exp". The overloads with a path out-parameter also return the path Ftp reports after a
 * successful transfer.
 */
using System;
using System.IO;
using FileOperation;

namespace OSSUserLib
{
    public class FtpUser
    {
        /// <summary>
        /// The values are stored without being checked; an empty host or port only shows up when a
        /// transfer fails.
        /// </summary>
        public FtpUser(string ftpname, string port, string name, string psw)
        {
            _ftpname = ftpname;
            _port = port;
            _username = name;
            _password = psw;
            time = new TimeSpan();
        }
        private TimeSpan GetSpan()  //获取得到时间
        {
            return time;
        }

        public int DownLoadFile(string sourcepath, string targetpath)
        {
            // Null or empty paths return -1 before any Ftp object is made.
            if (string.IsNullOrEmpty(sourcepath) || string.IsNullOrEmpty(targetpath))
                return -1;
            try
            {
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                // Every nonzero Ftp result, including -2, becomes -1 here, so this overload cannot
                // tell a login failure from any other failure.
                int iret = ftp.Download(sourcepath, targetpath);
                if (iret != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ei)
            {
                return -1;
            }
        }
        /// <summary>
        /// On the empty-path return log is "null file"; otherwise it is cleared, then set to "no",
        /// "err name or password", "ok" or "exp".
        /// </summary>
        public int DownLoadFile(string sourcepath, string targetpath, ref string log)
        {
            if (string.IsNullOrEmpty(sourcepath) || string.IsNullOrEmpty(targetpath))
            {
                log = "null file";
                return -1;
            }
                
            try
            {
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                log = "";
                int iret = ftp.Download(sourcepath, targetpath);
                if (iret != 0)
                {
                    log = "no";
                    // -2 is the only Ftp result that gets its own text; every other nonzero result
                    // leaves "no".
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                // The exception is discarded, so "exp" is all the caller learns about it.
                log = "exp";
                return -1;
            }
        }
        /// <summary>
        /// ftppath is cleared only inside the try, so on the "null file" return it keeps the value
        /// the caller passed in.
        /// </summary>
        public int DownLoadFile(string sourcepath, string targetpath, ref string log, ref string ftppath)
        {
            if (string.IsNullOrEmpty(sourcepath) || string.IsNullOrEmpty(targetpath))
            {
                log = "null file";
                return -1;
            }
            try
            {
                ftppath = "";
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                log = "";
                int iret = ftp.Download(sourcepath, targetpath);
                if (iret != 0)
                {
                    log = "no";
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                // GetFtpPath is read only after Download has returned 0, from the same Ftp
                // instance that did the transfer.
                ftppath = ftp.GetFtpPath();
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                log = "exp";
                return -1;
            }
        }

        /// <summary>
        /// The local target is Path.Combine(localfolder, localfilename), for example "C:\tmp" and
        /// "a.txt" give "C:\tmp\a.txt"; if localfilename is rooted, Path.Combine returns it alone.
        /// </summary>
        public int DownLoadFile(string sourcepath, string localfolder, string localfilename,ref string log, ref string ftppath)
        {
            if (string.IsNullOrEmpty(sourcepath) || string.IsNullOrEmpty(localfolder) || string.IsNullOrEmpty(localfilename))
            {
                log = "null file";
                return -1;
            }
            try
            {
                ftppath = "";
                string targetpath = Path.Combine(localfolder, localfilename);
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                log = "";
                int iret = ftp.Download(sourcepath, targetpath);
                if (iret != 0)
                {
                    log = "no";
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                ftppath = ftp.GetFtpPath();
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                log = "exp";
                return -1;
            }
        }


        /// <summary>
        /// Same contract as the first download overload: -1 for empty paths, for any nonzero Ftp
        /// result or for an exception, otherwise 0.
        /// </summary>
        public int UpLoadFile(string localpath, string ftppath)
        {
            if (string.IsNullOrEmpty(localpath) || string.IsNullOrEmpty(ftppath))
                return -1;
            try
            {
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                int iret = ftp.Upload(localpath, ftppath);
                if (iret != 0)
                {
                    return -1;
                }
                return 0;
            }
            catch (Exception ei)
            {
                return -1;
            }
        }
        public int UpLoadFile(string localpath, string ftppath, ref string log)
        {
            if (string.IsNullOrEmpty(localpath) || string.IsNullOrEmpty(ftppath))
            {
                log = "null file";
                return -1;
            }
            try
            {
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                // Unlike the download overloads, log is not cleared before the transfer; each exit
                // below sets it anyway.
                int iret = ftp.Upload(localpath, ftppath);
                if (iret != 0)
                {
                    log = "no";
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                log = "exp";
                return -1;
            }
        }
        /// <summary>
        /// On the "null file" return ftpFullPath keeps the caller's value, because it is cleared
        /// only inside the try.
        /// </summary>
        public int UpLoadFile(string localpath, string ftppath, ref string log,ref string ftpFullPath)
        {
            if (string.IsNullOrEmpty(localpath) || string.IsNullOrEmpty(ftppath))
            {
                log = "null file";
                return -1;
            }
            try
            {
                ftpFullPath = "";
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                int iret = ftp.Upload(localpath, ftppath);
                if (iret != 0)
                {
                    log = "no";
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                // The full path comes from the Ftp instance only after Upload has returned 0; on
                // failure it stays "".
                ftpFullPath = ftp.GetFtpPath();
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                log = "exp";
                return -1;
            }
        }
        public int UpLoadFile(string localpath, string remotefolder, string filename, ref string log, ref string ftpFullPath)
        {
            // All three parts must be non-empty, because the remote path is built from the folder
            // and the file name.
            if (string.IsNullOrEmpty(localpath) || string.IsNullOrEmpty(remotefolder) || string.IsNullOrEmpty(filename))
            {
                log = "null file";
                return -1;
            }
            try
            {
                ftpFullPath = "";
                // Path.Combine inserts the OS separator, which on Windows is a backslash, for
                // example "in" and "a.txt" give "in\a.txt"; Ftp turns it into "/" in the FTP
                // path.
                string ftppath = Path.Combine(remotefolder, filename);
                Ftp ftp = new Ftp(_ftpname, _port, _username, _password);
                int iret = ftp.Upload(localpath, ftppath);
                if (iret != 0)
                {
                    log = "no";
                    if (iret == -2)
                    {
                        log = "err name or password";
                    }
                    return -1;
                }
                ftpFullPath = ftp.GetFtpPath();
                log = "ok";
                return 0;
            }
            catch (Exception ei)
            {
                log = "exp";
                return -1;
            }
        }


        /// <summary>
        /// These four values are handed unchanged to every new Ftp object; the port stays a string
        /// here.
        /// </summary>
        private string _ftpname;
        private string _port;
        private string _username;
        private string _password;
        private TimeSpan time;
    }
}
