/*
 * Wraps one object storage bucket, given an endpoint, a credential pair and a bucket name, and
 * creates the bucket as private during construction if it does not exist. Each operation builds
 * its own OssClient from the stored fields. Failures come back as return codes (-1, an HTTP
 * status, false or null), not as exceptions. Uploads publish a percentage through UlProgress.
 * PartsUpload records its upload id in UploadId so CancelUpload can later abort that upload for
 * the same key. Listing and bulk deletion page through the bucket using the marker returned by
 * each listing call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using System.Net;
using System.Xml.Serialization;

namespace OSSUserLib
{
    public class AliyunOSSUser
    {
        private string m_bucketName = "";
        private string m_accessKeyId = "";
        private string m_accessKeySecret = "";
        private string m_endpoint = "";
        private bool createBucket = false;
        /// <summary>
        /// Upload percentage, written by SimpleUpload's progress callback and by each part step of
        /// PartsUpload.
        /// </summary>
        private int _ulProgress = 0;
        /// <summary>
        /// Id of the latest multipart upload started by PartsUpload; CancelUpload treats an empty
        /// value as nothing to abort.
        /// </summary>
        private string _uploadId = "";

        public AliyunOSSUser(string endpoint, string id, string key, string bucketname)
        {
            m_endpoint = endpoint;
            m_accessKeyId = id;
            m_accessKeySecret = key;
            m_bucketName = bucketname;

            // The result of CreateBucket is discarded, so construction completes even when the
            // bucket could not be checked or created; later operations then report failure through
            // their own return codes.
            CreateBucket(m_bucketName);
        }

        public int UlProgress
        { 
            get
            {
                return _ulProgress;
            }
            set
            {
                _ulProgress = value;
            }
        }

        public string UploadId
        {
            get
            {
                return _uploadId;
            }
            set
            {
                _uploadId = value;
            }
        }
        /// <summary>
        /// Returns true when the bucket already exists or was just created and set private; any
        /// exception, OSS-specific or not, gives false.
        /// </summary>
        private bool CreateBucket(string bucketName)
        {
            try
            {
                OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);

                bool exists = client.DoesBucketExist(bucketName);

                if (!exists)
                {
                    client.CreateBucket(bucketName);

                    // Only a newly created bucket gets the private ACL; an existing bucket keeps
                    // whatever ACL it has.
                    client.SetBucketAcl(bucketName, CannedAccessControlList.Private);
                }
                else
                {
                }
            }
            catch (OssException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 after writing the whole object to downloadFilename, or -1 on a missing
        /// argument, an empty bucket name, or any exception from the fetch, the file creation or
        /// the copy.
        /// </summary>
        public int StreamDownload(string remotefile, string downloadFilename)
        {
            if (string.IsNullOrEmpty(remotefile) || string.IsNullOrEmpty(downloadFilename) || string.IsNullOrEmpty(m_bucketName))
            {
                return -1;
            }

            var key = remotefile;

            OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);
            try
            {
                var obj = client.GetObject(m_bucketName, key);
                using (var requestStream = obj.Content)
                {
                    byte[] buf = new byte[1024];

                    // FileMode.Create truncates an existing local file, so a failure during the
                    // copy can leave a partial or empty file behind.
                    FileStream fs = File.Open(downloadFilename, FileMode.Create);

                    var len = 0;

                    // Copies in 1024-byte chunks until Read returns 0 at end of stream; each write
                    // uses len, so a short final read writes only the bytes actually received.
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

        // 简单上传文件
        public int SimpleUpload(string filePath, string fileKey)
        {
            // Returns 0 on HTTP 200, the numeric status code for any other status, and -1 on
            // missing arguments, a null result or any exception.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(fileKey) || string.IsNullOrEmpty(m_bucketName))
            {
                return -1;
            }

            try
            {
                OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);

                using (var fs = File.Open(filePath, FileMode.Open))
                {
                    var putObjectRequest = new PutObjectRequest(m_bucketName, fileKey, fs) { 
                    };

                    // The SDK raises this event as it reads the file stream, which keeps
                    // UlProgress current during the upload.
                    putObjectRequest.StreamTransferProgress += streamProgressCallback;

                    var result = client.PutObject(putObjectRequest);

                    if (result != null)
                    {
                        long length = result.ContentLength;
                        HttpStatusCode statusCode = result.HttpStatusCode;

                        var code = Convert.ToInt32(statusCode);

                        if (statusCode != HttpStatusCode.OK)
                        {
                            return code;
                        }
                    }

                    else
                    {
                        return -1;
                    }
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
            // Multiplying before dividing keeps the percentage exact in long arithmetic: 512 of
            // 2048 bytes gives 51200 / 2048 = 25.
            UlProgress = (int)((args.TransferredBytes * 100) / args.TotalBytes);
        }

        /// <summary>
        /// Runs the multipart steps in order: initiate, upload each part from one shared file
        /// stream, list the parts, then complete with the collected ETags. Any failing step returns
        /// -1, and 0 means the completion call succeeded.
        /// </summary>
        public int PartsUpload(string filePath, string fileKey)
        {
            string key = fileKey;
            string localFilename = filePath;

            OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);
            string uploadId = "";

            try
            {
                //分步上传，先初始化 upload
                InitiateMultipartUploadRequest request = new InitiateMultipartUploadRequest(m_bucketName, key);
                InitiateMultipartUploadResult result = client.InitiateMultipartUpload(request);
                uploadId = result.UploadId;
                // Stored on the instance so CancelUpload can abort this upload by its id.
                UploadId = result.UploadId;
            }
            catch (Exception ex)
            {
                return -1;
            }

            //步骤2：上传分块数据 
            //分块大小100K
            int partSize = 10 * 1024 * 10;
            long fileSize;
            try
            {
                var fi = new FileInfo(localFilename);
                fileSize = fi.Length;
            }
            catch (Exception ex)
            {
                return -1;
            }

            // Ceiling division: a 250000-byte file with 102400-byte parts gives 2 full parts plus
            // a remainder, so 3 parts; an empty file gives 0 parts and the loop below does not
            // run.
            var partCount = fileSize / partSize;
            if (fileSize % partSize != 0)
            {
                partCount++;
            }

            List<PartETag> partETags = new List<PartETag>();
            try
            {
                using (var fs = File.Open(localFilename, FileMode.Open))
                {
                    for (var i = 0; i < partCount; i++)
                    {
                        // Byte offset of part i, also used for the progress before the part is
                        // sent: part 2 of the 250000-byte example starts at 102400, so 10240000 /
                        // 250000 = 40%.
                        var tbyte = partSize * ((long)i);
                        UlProgress = (int)((tbyte * 100) / fileSize);
                        Console.WriteLine("ProgressCallback - Progress: {0}%, TotalBytes:{1}, TransferredBytes:{2} ", UlProgress, fileSize, tbyte);
                        // Seeking to each part's offset lets every part read from the same stream;
                        // PartSize bounds how much is read for that part.
                        fs.Seek(partSize * ((long)i), SeekOrigin.Begin);
                        // Parts are full size except the last, which takes the remainder: for part
                        // 3 of the example, 250000 - 204800 = 45600 bytes. Part numbers start at
                        // 1.
                        var uploadBytes = partSize < (fileSize - tbyte) ? partSize : (fileSize - tbyte);
                        var uploadPartRequest = new UploadPartRequest(m_bucketName, key, uploadId)
                        {
                            InputStream = fs,
                            PartSize = uploadBytes,
                            PartNumber = i + 1,
                        };

                        var uploadPartResult = client.UploadPart(uploadPartRequest);
                        // ETags are kept in upload order because the completion request needs one
                        // for each part.
                        partETags.Add(uploadPartResult.PartETag);
                        var cnt = partETags.Count;

                        tbyte = partSize * ((long)(i + 1));
                        // Min caps the reported bytes at fileSize, so after the short last part
                        // the progress is exactly 100 rather than above it.
                        UlProgress = (int)((Math.Min(tbyte, fileSize) * 100) / fileSize);
                        Console.WriteLine("ProgressCallback - Progress: {0}%, TotalBytes:{1}, TransferredBytes:{2} ", UlProgress, fileSize, tbyte);

                    }
                    Console.WriteLine("ProgressCallback - Progress: {0}%, TotalBytes:{1}, TransferredBytes:{2} ", 100, fileSize, fileSize);

                }
            }
            catch (Exception ex)
            {
                return -1;
            }

            //步骤3：列出已上传的分块
            try
            {
                // A failing listing returns -1 before completion is attempted, so the uploaded
                // parts stay uncompleted.
                ListPartsRequest listPartsRequest = new ListPartsRequest(m_bucketName, key, uploadId);
                PartListing listPartsResult = client.ListParts(listPartsRequest);
                Console.WriteLine("List parts succeeded");

                foreach (var part in listPartsResult.Parts)
                {
                    var PartNumber = part.PartNumber;
                    var Etag = part.ETag;
                    var Size = part.Size;
                }

            }
            catch (Exception ex)
            {
                return -1;
            }

            //步骤4：合并分块
            try
            {
                // Completion assembles the object from the parts whose ETags are added below;
                // until then the uploaded parts do not form an object under the key.
                CompleteMultipartUploadRequest completeMultipartUploadRequest =
                     new CompleteMultipartUploadRequest(m_bucketName, key, uploadId);

                //将所有part加入到completeMultipartUploadRequest里
                foreach (var partETag in partETags)
                {
                    completeMultipartUploadRequest.PartETags.Add(partETag);
                }

                var completeMultipartUploadResult =
                    client.CompleteMultipartUpload(completeMultipartUploadRequest);

            }
            catch (Exception ex)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns 1 when no upload id has been recorded, 0 once the abort request succeeds, and -1
        /// on any exception; fileKey must be the key PartsUpload used for the stored id.
        /// </summary>
        public int CancelUpload(string fileKey)
        {

            try
            {
                if (string.IsNullOrEmpty(UploadId))
                {
                    return 1;
                }

                OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);

                var request = new AbortMultipartUploadRequest(m_bucketName, fileKey ,UploadId);

                client.AbortMultipartUpload(request);
                            
            }
            catch (Exception ex)
            {
                return -1;
            }

            return 0;
        }

        // 判断文件是否存在
        private bool IsFileExist(string objectName)
        {
            // Returns false when the createBucket flag is unset or on any exception; otherwise
            // returns whether the object exists.
            try
            {
                OssClient client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);

                if (!createBucket)
                {
                    return false;
                }

                bool exists = client.DoesObjectExist(m_bucketName, objectName);

                return exists;
            }
            catch (OssException ex)
            {
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every object key in the bucket. An empty bucket gives an empty list, while any
        /// exception gives null, so callers can tell the two apart.
        /// </summary>
        public List<string> ListFiles()
        {
            List<string> flist = new List<string>();
            try
            {
                OssClient ossClient = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);

                var listObjectsRequest = new ListObjectsRequest(m_bucketName);

                ObjectListing result;
                do
                {
                    result = ossClient.ListObjects(listObjectsRequest);

                    foreach (var summary in result.ObjectSummaries)
                    {
                        var fname = summary.Key;
                        flist.Add(fname);
                    }
                    // Each call returns one page of keys; feeding NextMarker back continues after
                    // the last key until IsTruncated is false.
                    listObjectsRequest.Marker = result.NextMarker;
                } while (result.IsTruncated);
            }
            catch (Exception ex) { return null; }

            return flist;
        }

        /// <summary>
        /// Deletes objects page by page with the same marker loop as ListFiles; the first exception
        /// returns false and leaves the earlier deletions in place.
        /// </summary>
        public bool DeleteFiles()
        {
            var client = new OssClient(m_endpoint, m_accessKeyId, m_accessKeySecret);
            try
            {
                var listObjectsRequest = new ListObjectsRequest(m_bucketName);

                ObjectListing result;
                do
                {
                    result = client.ListObjects(listObjectsRequest);

                    foreach (var summary in result.ObjectSummaries)
                    {
                        var fname = summary.Key;
                        client.DeleteObject(m_bucketName, fname);
                    }
                    listObjectsRequest.Marker = result.NextMarker;
                } while (result.IsTruncated);
            }
            catch (Exception ex) { return false; }

            return true;
        }
    }
}
