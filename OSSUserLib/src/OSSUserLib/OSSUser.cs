/*
 * Sends file uploads and downloads to one of three back ends, chosen by a type string at
 * construction: Aliyun OSS through OssClient, an S3-compatible store through AmazonS3Client, or
 * FTP through the Ftp class. The constructor stores the credentials, selects the back end and, for
 * the two object stores, creates the bucket if it is missing. UploadFile and DownloadFile check
 * their arguments and the settings that back end needs, then pass the work to a private helper. -1
 * means bad arguments or a failed transfer, -2 means missing settings or an unknown type, and an
 * Aliyun upload can also return a non-OK HTTP status as a number. Aliyun uploads report a
 * percentage in UlProgress.
 */
using System;
using System.IO;
using System.Net;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Amazon.S3;
using Amazon.S3.Model;
using FileOperation;

namespace OSSUserLib
{
    public class OSSUser
    {
        /// <summary>
        /// m_type stays none when the type string matches none of the three values, and then every
        /// transfer returns -2.
        /// </summary>
        private TransTypeEnum m_type = TransTypeEnum.none;
        private string m_bucketName = "";
        private string m_user = "";
        private string m_psw = "";
        /// <summary>
        /// Holds the Aliyun endpoint or the FTP host, depending on type; m_port is set only for
        /// ftp, and m_bucketName only for the two object stores.
        /// </summary>
        private string m_EPOrFTPname = "";
        private string m_port = "";
        /// <summary>
        /// Written only by streamProgressCallback during Aliyun uploads and never reset by the
        /// class, so it keeps the last percentage until another upload reports.
        /// </summary>
        int _ulProgress = 0;
        /// <summary>
        /// Takes ServiceURL from FounderOSSUser, so both S3 wrappers talk to the same configured
        /// service.
        /// </summary>
        private AmazonS3Config config = new AmazonS3Config { ServiceURL = FounderOSSUser.ServiceURL };

        public OSSUser(string type, string user, string password, string EPOrFTPname, string BucketnameOrFtpport)
        {
            m_user = user;
            m_psw = password;
            m_EPOrFTPname = EPOrFTPname;
            // The comparisons are exact and case-sensitive; "FTP" or "AliyunOSS" match nothing and
            // leave the type as none.
            if (type == "aliyunOSS")
            {
                m_type = TransTypeEnum.aliyun;
                m_bucketName = BucketnameOrFtpport;
                // The bucket result is discarded, so construction goes on even when the bucket
                // cannot be created or checked.
                CreateBucket_Aliyun();
            }
            else if (type == "ftp")
            {
                m_type = TransTypeEnum.ftp;
                m_port = BucketnameOrFtpport;
            }
            else if (type == "founderOSS")
            {
                m_type = TransTypeEnum.founder;
                m_bucketName = BucketnameOrFtpport;
                CreateBucket_Founder();
            }
        }

        
        public int UlProgress
        {
            get { return _ulProgress; }
            set { _ulProgress = value; }
        }

        public int UploadFile(string localpath, string remotepath)
        {
            // Empty paths return -1 before the back end is looked at, so -1 here cannot be told
            // apart from a failed transfer.
            if (string.IsNullOrEmpty(remotepath) || string.IsNullOrEmpty(localpath))
                return -1;
            int iret = 0;
            switch (m_type)
            {
                case TransTypeEnum.aliyun:
                    // Aliyun needs the endpoint as well as the bucket and keys, because OssClient
                    // is built from m_EPOrFTPname.
                    if (string.IsNullOrEmpty(m_bucketName) || string.IsNullOrEmpty(m_EPOrFTPname)
                            || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                        iret = SimpleUpload_Aliyun(localpath, remotepath);
                    break;
                case TransTypeEnum.founder:
                    // The founder check skips the endpoint, because that client always uses the
                    // ServiceURL setting in config.
                    if (string.IsNullOrEmpty(m_bucketName) || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                        iret = S3Upload(localpath, remotepath);
                    break;
                case TransTypeEnum.ftp:
                    if (string.IsNullOrEmpty(m_EPOrFTPname) || string.IsNullOrEmpty(m_port)
                            || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                    {
                        // FTP paths get a leading slash, for example "in/a.txt" becomes
                        // "/in/a.txt"; object-store keys are passed on unchanged.
                        if (!remotepath.StartsWith("/"))
                            remotepath = "/" + remotepath;
                        iret = UpLoadFile_FTP(localpath, remotepath);
                    }
                    break;
                // Reached when m_type is none, which happens after an unrecognised type string.
                default:
                    iret = -2;
                    break;
            }

            return iret;
        }
        public int DownloadFile(string remotepath, string localpath)
        {
            if (string.IsNullOrEmpty(remotepath) || string.IsNullOrEmpty(localpath))
                return -1;
            int iret = 0;
            switch (m_type)
            {
                case TransTypeEnum.aliyun:
                    // The same settings check as UploadFile, so a missing setting gives -2 in both
                    // directions.
                    if (string.IsNullOrEmpty(m_bucketName) || string.IsNullOrEmpty(m_EPOrFTPname)
                            || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                        iret = StreamDownload_Aliyun(remotepath, localpath);
                    break;
                case TransTypeEnum.founder:
                    if (string.IsNullOrEmpty(m_bucketName) || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                        iret = S3Download(remotepath, localpath);
                    break;
                case TransTypeEnum.ftp:
                    if (string.IsNullOrEmpty(m_EPOrFTPname) || string.IsNullOrEmpty(m_port)
                            || string.IsNullOrEmpty(m_user) || string.IsNullOrEmpty(m_psw))
                        iret = -2;
                    else
                    {
                        // The same slash rule as for upload, so "in/a.txt" is fetched as
                        // "/in/a.txt".
                        if (!remotepath.StartsWith("/"))
                            remotepath = "/" + remotepath;
                        iret = DownLoadFile_FTP(remotepath, localpath);
                    }
                    break;
                default:
                    iret = -2;
                    break;
            }

            return iret;
        }
        private bool CreateBucket_Aliyun()
        {
            if (string.IsNullOrEmpty(m_bucketName))
                return false;
            try
            {
                var client = new OssClient(m_EPOrFTPname, m_user, m_psw);
                // PublicRead is applied only to a bucket this call creates; an existing bucket
                // keeps its ACL.
                bool exist = client.DoesBucketExist(m_bucketName);
                if (!exist)
                {
                     client.CreateBucket(m_bucketName);
                     client.SetBucketAcl(m_bucketName, CannedAccessControlList.PublicRead);
                }
            }
            catch (OssException oei)
            {
                return false;
            }
            catch (Exception ei)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The same list-then-create steps as FounderOSSUser.CreateBucket, but the keys are m_user
        /// and m_psw, and an empty bucket name returns false before connecting.
        /// </summary>
        private bool CreateBucket_Founder()
        {
            if (string.IsNullOrEmpty(m_bucketName))
                return false;

            bool flag = true;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(m_user, m_psw, config))
                {
                    ListBucketsResponse response = client.ListBuckets();

                    if (response.Buckets != null && response.Buckets.Count > 0)
                    {
                        bool isBuk = false;
                        foreach (S3Bucket buk in response.Buckets)
                        {
                            if (buk.BucketName == m_bucketName)
                            {
                                isBuk = true;
                                break;
                            }
                        }
                        if (!isBuk)
                            client.PutBucket(m_bucketName);
                    }
                    else
                    {
                        client.PutBucket(m_bucketName);
                    }
                }
            }
            catch (Exception ei)
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Each nonzero Ftp result, including -2, becomes -1, so the public methods return -2 only
        /// for missing settings, never for an FTP login failure.
        /// </summary>
        private int DownLoadFile_FTP(string sourcepath, string targetpath)
        {
            if (string.IsNullOrEmpty(sourcepath) || string.IsNullOrEmpty(targetpath))
                return -1;
            try
            {
                Ftp ftp = new Ftp(m_EPOrFTPname, m_port, m_user, m_psw);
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
        /// Public, so it can be called directly; called that way it skips the leading-slash
        /// normalisation and the settings check in UploadFile.
        /// </summary>
        public int UpLoadFile_FTP(string localpath, string ftppath)
        {
            if (string.IsNullOrEmpty(localpath) || string.IsNullOrEmpty(ftppath))
                return -1;
            try
            {
                Ftp ftp = new Ftp(m_EPOrFTPname, m_port, m_user, m_psw);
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

        private int StreamDownload_Aliyun(string remotefile, string downloadFilename)
        {
            if (string.IsNullOrEmpty(remotefile) || string.IsNullOrEmpty(downloadFilename) || string.IsNullOrEmpty(m_bucketName))
                return -1;
            var key = remotefile;
            // The client is built before the try, so an exception from the OssClient constructor
            // reaches the caller instead of becoming -1.
            var client = new OssClient(m_EPOrFTPname, m_user, m_psw);
            try
            {
                var obj = client.GetObject(m_bucketName, key);
                using (var requestStream = obj.Content)
                {
                    // Copies in chunks of up to 1024 bytes and writes exactly len bytes each time,
                    // for example 1024, 1024 and 452 for a 2500-byte object; Read returns 0 only
                    // at the end of the stream.
                    byte[] buf = new byte[1024];
                    // FileMode.Create makes the file, or truncates it if it already exists, before
                    // any bytes arrive.
                    var fs = File.Open(downloadFilename, FileMode.Create);
                    var len = 0;
                    while ((len = requestStream.Read(buf, 0, 1024)) != 0)
                    {
                        fs.Write(buf, 0, len);
                    }
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        private int SimpleUpload_Aliyun(string filePath, string fileKey)
        {
            // Returns 0 on OK, -1 for empty arguments, a null result or an exception, and
            // otherwise the numeric HTTP status.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(fileKey) || string.IsNullOrEmpty(m_bucketName))
                return -1;
            try
            {
                var client = new OssClient(m_EPOrFTPname, m_user, m_psw);
                using (var fs = File.Open(filePath, FileMode.Open))
                {
                    var putObjectRequest = new Aliyun.OSS.PutObjectRequest(m_bucketName, fileKey, fs);
                    // The handler is attached before PutObject so that UlProgress changes while
                    // the stream is being sent.
                    putObjectRequest.StreamTransferProgress += streamProgressCallback;
                    var result = client.PutObject(putObjectRequest);

                    if (result != null)
                    {
                        long nLength = result.ContentLength;
                        HttpStatusCode iHttpCode = result.HttpStatusCode;
                        // Converting the enum gives the status number; for example, NoContent
                        // would be returned as 204.
                        int code = Convert.ToInt32(iHttpCode);

                        if (iHttpCode != HttpStatusCode.OK)
                        {
                            return code;
                        }
                    }
                    else
                        return -1;
                }
            }
            catch (Exception ex)
            {
                return -1;
            }
            return 0;
        }

        private void streamProgressCallback(object sender, StreamTransferProgressArgs args)
        {
            // The TotalBytes > 0 check prevents division by zero. Multiplying before dividing
            // keeps integer precision, for example 512 of 2048 bytes gives 51200 / 2048 = 25.
            if (args.TotalBytes > 0)
                UlProgress = (int)(args.TransferredBytes * 100 / args.TotalBytes);
        }

        /// <summary>
        /// The same steps as FounderOSSUser.S3Download, with m_user and m_psw as keys; it returns 0
        /// or -1.
        /// </summary>
        private int S3Download(String key, String localfilepath)
        {
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(m_user, m_psw, config))
                {
                    bool isFileExisted = false;
                    // The existence check lists only keys starting with the requested key; the
                    // exact key sorts first among them, so the first page always holds it.
                    ListObjectsResponse lstRsp = client.ListObjects(m_bucketName, key);
                    if (lstRsp != null && lstRsp.S3Objects != null && lstRsp.S3Objects.Count > 0)
                    {
                        foreach (S3Object o in lstRsp.S3Objects)
                        {
                            // Only an exact key counts; a longer key that shares the prefix is
                            // skipped.
                            if (o.Key == key)
                            {
                                isFileExisted = true;
                                break;
                            }
                        }
                    }
                    if (isFileExisted == true)
                    {
                        Amazon.S3.Model.GetObjectRequest getObjectRequest = new Amazon.S3.Model.GetObjectRequest()
                        {
                            BucketName = m_bucketName,
                            Key = key
                        };

                        GetObjectResponse getObjectResponse = client.GetObject(getObjectRequest);
                        if (getObjectResponse.HttpStatusCode != HttpStatusCode.OK)
                        {
                            iret = -1;
                            return iret;
                        }
                        getObjectResponse.WriteResponseStreamToFile(localfilepath);
                    }
                    else
                    {
                        iret = -1;
                    }
                }
            }
            catch (Exception ei)
            {
                iret = -1;
            }
            return iret;
        }
        /// <summary>
        /// Each object is stored with the public-read ACL under remotefilename as given; only
        /// status 200 returns 0, and every other status or exception gives -1.
        /// </summary>
        private int S3Upload(string localfilepath, string remotefilename)
        {
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(m_user, m_psw, config))
                {
                    using (FileStream file = System.IO.File.Open(localfilepath, FileMode.Open))
                    {
                        Amazon.S3.Model.PutObjectRequest request = new Amazon.S3.Model.PutObjectRequest
                        {
                            BucketName = m_bucketName,
                            CannedACL = S3CannedACL.PublicRead,
                            Key = remotefilename,
                            InputStream = file
                        };
                        PutObjectResponse response = client.PutObject(request);
                        if (response.HttpStatusCode != System.Net.HttpStatusCode.OK)
                        {
                            iret = -1;
                        }
                    }
                }
            }
            catch (Exception ei)
            {
                iret = -1;
            }
            return iret;
        }
    }
}
