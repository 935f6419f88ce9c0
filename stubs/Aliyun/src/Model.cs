// Stand-in for the Aliyun OSS request and result classes that the OSS client stand-in takes and returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Aliyun.OSS
{
    public class PutObjectRequest
    {
        public PutObjectRequest(string bucketName, string key, Stream content)
        {
            BucketName = bucketName;
            Key = key;
            Content = content;
        }
        public string BucketName { get; }
        public string Key { get; }
        public Stream Content { get; }
        public event EventHandler<StreamTransferProgressArgs> StreamTransferProgress;

        internal void OnProgress(StreamTransferProgressArgs args)
        {
            StreamTransferProgress?.Invoke(this, args);
        }
    }

    public class StreamTransferProgressArgs : EventArgs
    {
        public StreamTransferProgressArgs(long transferred, long total)
        {
            TransferredBytes = transferred;
            TotalBytes = total;
        }
        public long TransferredBytes { get; }
        public long TotalBytes { get; }
    }

    public class PutObjectResult
    {
        public long ContentLength { get; set; }
        public HttpStatusCode HttpStatusCode { get; set; }
    }

    public class ObjectMetadata
    {
        public IDictionary<string, string> UserMetadata { get; } = new Dictionary<string, string>();
        public string CacheControl { get; set; }
        public string ContentType { get; set; }
    }

    public class OssObject
    {
        public Stream Content { get; set; }
    }

    public class ListObjectsRequest
    {
        public ListObjectsRequest(string bucketName) { BucketName = bucketName; }
        public string BucketName { get; }
        public string Marker { get; set; }
    }

    public class ObjectListing
    {
        public IEnumerable<OssObjectSummary> ObjectSummaries { get; set; }
        public string NextMarker { get; set; }
        public bool IsTruncated { get; set; }
    }

    /// <summary>
    /// Only the key is listed in this stub. The Aliyun SDK's summary also gives the object's size,
    /// ETag and last-modified time.
    /// </summary>
    public class OssObjectSummary
    {
        public string Key { get; set; }
    }

    public class InitiateMultipartUploadRequest
    {
        public InitiateMultipartUploadRequest(string bucketName, string key)
        {
            BucketName = bucketName;
            Key = key;
        }
        public string BucketName { get; }
        public string Key { get; }
    }

    public class InitiateMultipartUploadResult
    {
        public string UploadId { get; set; }
    }

    // 分片相关请求共有的桶、对象名与上传 ID
    public abstract class MultipartRequest
    {
        protected MultipartRequest(string bucketName, string key, string uploadId)
        {
            BucketName = bucketName;
            Key = key;
            UploadId = uploadId;
        }
        public string BucketName { get; }
        public string Key { get; }
        public string UploadId { get; }
    }

    public class UploadPartRequest : MultipartRequest
    {
        public UploadPartRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId) { }
        public Stream InputStream { get; set; }
        public long PartSize { get; set; }
        public int PartNumber { get; set; }
    }

    public class UploadPartResult
    {
        public PartETag PartETag { get; set; }
    }

    public class PartETag
    {
        public PartETag(int partNumber, string eTag)
        {
            PartNumber = partNumber;
            ETag = eTag;
        }
        public int PartNumber { get; }
        public string ETag { get; }
    }

    public class ListPartsRequest : MultipartRequest
    {
        public ListPartsRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId) { }
    }

    public class PartListing
    {
        public IEnumerable<Part> Parts { get; set; }
    }

    public class Part
    {
        public int PartNumber { get; set; }
        public string ETag { get; set; }
        public long Size { get; set; }
    }

    public class CompleteMultipartUploadRequest : MultipartRequest
    {
        public CompleteMultipartUploadRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId) { }
        public IList<PartETag> PartETags { get; } = new List<PartETag>();
    }

    /// <summary>
    /// This stub's result has no members, unlike the Aliyun SDK's, which reports the completed
    /// object's bucket, key, location and ETag.
    /// </summary>
    public class CompleteMultipartUploadResult
    {
    }

    public class AbortMultipartUploadRequest : MultipartRequest
    {
        public AbortMultipartUploadRequest(string bucketName, string key, string uploadId) : base(bucketName, key, uploadId) { }
    }
}
