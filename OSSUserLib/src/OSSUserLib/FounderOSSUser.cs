/*
 * Wraps an S3-compatible object store around one bucket that is fixed at construction. The
 * constructor stores the access keys and bucket name, then makes sure the bucket exists. Each
 * upload or download opens a fresh AmazonS3Client from those keys and the shared config, whose
 * ServiceURL comes from the static setting. Every transfer method returns 0 on success or -1 on
 * any failure, and catches all exceptions. The overloads with a ref log also report the outcome as
 * text, "ok" on success. After construction no call changes the instance's fields, so transfers
 * can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Amazon.S3;
using Amazon.S3.Model;
using System.Net;

namespace OSSUserLib
{
    /// <summary>
    ///方正OSS
    /// </summary>
    public class FounderOSSUser
    {
        /// <summary>
        /// 创建Bucket
        /// </summary>
        /// <param name="bucketName"></param>
        /// <returns></returns>
        private bool CreateBucket(string bucketName)
        {
            // flag starts true and only the catch clears it, so true means the bucket was either
            // found or created by a PutBucket call that did not throw.
            bool flag = true;
            try
            {
                // Each call opens its own client with the stored keys and the service URL in
                // config, and disposes it before returning.
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    // ListBuckets returns the buckets owned by these credentials; the wanted name
                    // is searched among them to decide whether PutBucket is needed.
                    ListBucketsResponse response = client.ListBuckets();

                    // A null or empty list means the account has no buckets yet, so the else
                    // branch creates the bucket without searching.
                    if (response.Buckets != null && response.Buckets.Count > 0)
                    {
                        bool isBuk = false;
                        foreach (S3Bucket buk in response.Buckets)
                        {
                            // The == comparison is ordinal and case-sensitive, so for example
                            // "Docs" does not match an existing "docs" and PutBucket is still
                            // attempted.
                            if (buk.BucketName == bucketName)
                            {
                                isBuk = true;
                                break;
                            }
                        }
                        if (!isBuk)
                            client.PutBucket(bucketName);
                    }
                    else
                    {
                        client.PutBucket(bucketName);
                    }
                }
            }
            catch (Exception ei)
            {
                // Any exception ends here, whether from the listing, the credentials or a rejected
                // PutBucket, and only the false result reports it.
                flag = false;
            }
            return flag;
        }
        /// <summary>
        /// 文件下载
        /// </summary>
        /// <param name="key">相对路径</param>
        /// <param name="localfilepath">本地全路径</param>
        /// <returns></returns>
        public int S3Download(String key, String localfilepath)
        {
            // iret stays 0 only when the exact key is found, GetObject answers OK and the file is
            // written; each other path sets it to -1.
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    bool isFileExisted = false;
                    // The existence check lists only keys that begin with key; the exact key, if
                    // present, sorts first among them, so it is always in this single response.
                    ListObjectsResponse lstRsp = client.ListObjects(new ListObjectsRequest { BucketName = m_bucketName, Prefix = key });
                    // Presence needs an exact Key match, so a longer key that shares the prefix
                    // does not count: listing for key "a/b" can return "a/b.txt", which is
                    // skipped.
                    if (lstRsp != null && lstRsp.S3Objects != null && lstRsp.S3Objects.Count>0)
                    {
                        foreach (S3Object o in lstRsp.S3Objects)
                        {
                            if (o.Key == key)
                            {
                                isFileExisted = true;
                                break;
                            }
                        }
                    }
                    // When the key is absent, GetObject is never called and no local file is
                    // created.
                    if (isFileExisted == true)
                    {
                        GetObjectRequest getObjectRequest = new GetObjectRequest()
                        {
                            BucketName = m_bucketName,
                            Key = key
                        };

                        GetObjectResponse getObjectResponse = client.GetObject(getObjectRequest);
                        // A non-OK status returns before anything is written, so localfilepath is
                        // left as it was; the using block still disposes the client.
                        if(getObjectResponse.HttpStatusCode != HttpStatusCode.OK)
                        {
                            iret = -1;
                            return iret;
                        }
                        // Reached only after an exact key match and an OK status; the object body
                        // is written to localfilepath and iret stays 0.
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
        /// 文件下载(增加日志)
        /// </summary>
        /// <param name="key"></param>
        /// <param name="localfilepath"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public int S3Download(String key, String localfilepath, ref string log)
        {
            // log is cleared first, and each later exit sets it again: "HttpStatusCode: …", "ok",
            // "file is not exist" or the exception message.
            log = "";
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    bool isFileExisted = false;
                    // This is the same prefix-listing check as the overload without a log.
                    ListObjectsResponse lstRsp = client.ListObjects(new ListObjectsRequest { BucketName = m_bucketName, Prefix = key });
                    if (lstRsp != null && lstRsp.S3Objects != null && lstRsp.S3Objects.Count > 0)
                    {
                        foreach (S3Object o in lstRsp.S3Objects)
                        {
                            if (o.Key == key)
                            {
                                isFileExisted = true;
                                break;
                            }
                        }
                    }
                    if (isFileExisted == true)
                    {
                        GetObjectRequest getObjectRequest = new GetObjectRequest()
                        {
                            BucketName = m_bucketName,
                            Key = key
                        };

                        GetObjectResponse getObjectResponse = client.GetObject(getObjectRequest);
                        if (getObjectResponse.HttpStatusCode != HttpStatusCode.OK)
                        {
                            iret = -1;
                            // The enum name is logged, not the number; for example, status 206
                            // gives "HttpStatusCode: PartialContent".
                            log = "HttpStatusCode: " + getObjectResponse.HttpStatusCode.ToString();
                            return iret;
                        }
                        getObjectResponse.WriteResponseStreamToFile(localfilepath);
                        log = "ok";
                    }
                    else
                    {
                        iret = -1;
                        log = "file is not exist";
                    }
                }
            }
            catch (Exception ei)
            {
                iret = -1;
                // Only the exception message is kept, without its type, so callers can only tell a
                // network error from a local file error by the text.
                log = ei.Message;
            }
            return iret;
        }

        /// <summary>
        /// 文件上传
        /// </summary>
        /// <param name="localfilepath">本地全路径</param>
        /// <param name="remotefilename">相对路径</param>
        /// <returns></returns>
        public int S3Upload(string localfilepath, string remotefilename)
        {
            // Returns 0 only when the local file opens and PutObject answers exactly 200; each
            // other outcome gives -1.
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    // FileMode.Open requires the local file to exist; a missing file throws, and
                    // the catch turns that into -1. The stream stays open until PutObject has
                    // returned.
                    using (FileStream file = System.IO.File.Open(localfilepath, FileMode.Open))
                    {
                        // Each object is stored with the public-read canned ACL, and its key is
                        // remotefilename exactly as given, with no slash handling.
                        PutObjectRequest request = new PutObjectRequest
                        {
                            BucketName = m_bucketName,
                            CannedACL = S3CannedACL.PublicRead,
                            Key = remotefilename,
                            InputStream = file
                        };
                        PutObjectResponse response = client.PutObject(request);
                        // Only an exact 200 counts as success; any other status, such as 204,
                        // gives -1.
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
        /// <summary>
        /// 文件上传（增加日志）
        /// </summary>
        /// <param name="localfilepath"></param>
        /// <param name="remotefilename"></param>
        /// <param name="log"></param>
        /// <returns></returns>
        public int S3Upload(string localfilepath, string remotefilename, ref string log)
        {
            // Same log contract as the download overload: cleared first, then set to
            // "HttpStatusCode: …", "ok" or the exception message.
            log = "";
            int iret = 0;
            try
            {
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    using (FileStream file = System.IO.File.Open(localfilepath, FileMode.Open))
                    {
                        PutObjectRequest request = new PutObjectRequest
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
                            log = "HttpStatusCode: " + response.HttpStatusCode.ToString();
                        }
                        else
                        {
                            log = "ok";
                        }
                    }
                }
            }
            catch (Exception ei)
            {
                iret = -1;
                log = ei.Message;
            }
            return iret;
        }
        /// <summary>
        /// 文件列表(无法实现)
        /// </summary>
        /// <param name="bucketName"></param>
        /// <returns></returns>
        public List<string> ListFile(string bucketName)
        {
            try
            {
                List<string> lstret = new List<string>();
                using (AmazonS3Client client = new AmazonS3Client(awsAccessKey, awsSecretKey, config))
                {
                    ListBucketsResponse buklstRsp = client.ListBuckets();
                    ListObjectsResponse objlstRsp = client.ListObjects(bucketName);
                }
                return lstret;
            }
            catch (Exception ei)
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// The keys and bucket name are stored before CreateBucket runs, because it reads them from
        /// the fields.
        /// </summary>
        public FounderOSSUser(string accesskey, string secretkey, string bucketname)
        {
            awsAccessKey = accesskey;
            awsSecretKey = secretkey;
            m_bucketName = bucketname;
            // CreateBucket catches its own exceptions and its result is discarded, so a bucket
            // that cannot be created does not stop construction; it shows up later as -1 from
            // transfers.
            CreateBucket(m_bucketName);
        }

        /// <summary>
        /// Set only by the constructor, so every transfer of an instance targets this one bucket.
        /// </summary>
        string m_bucketName = "";

        string awsAccessKey = "";
        string awsSecretKey = "";
        /// <summary>
        /// The static ServiceURL is initialised before any instance exists. This instance
        /// initialiser runs before the constructor body, so config is ready when CreateBucket is
        /// called.
        /// </summary>
        AmazonS3Config config = new AmazonS3Config { ServiceURL = ServiceURL };

        /// <summary>
        /// S3 服务地址：配置文件 appSettings 的 S3ServiceURL，未配置时为 http://oss.fzyun.io
        /// </summary>
        internal static readonly string ServiceURL = ConfigurationManager.AppSettings["S3ServiceURL"] ?? "http://oss.fzyun.io";
    }
}
