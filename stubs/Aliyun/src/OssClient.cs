// Stand-in for the Aliyun OSS client: keeps buckets and objects as folders and files under the folder its endpoint names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;

namespace Aliyun.OSS
{
    public class OssClient
    {
        private readonly string _root;

        // 端点即存储目录；密钥不作校验
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            _root = Path.GetFullPath(endpoint);
        }

        private string BucketDir(string bucketName, bool mustExist = true)
        {
            string dir = Path.Combine(_root, bucketName);
            if (mustExist && !Directory.Exists(dir))
                throw new OssException("NoSuchBucket", "The specified bucket does not exist: " + bucketName);
            return dir;
        }

        private string ObjectPath(string bucketName, string key)
        {
            return Path.Combine(BucketDir(bucketName), key.Replace('/', Path.DirectorySeparatorChar));
        }

        // 分片上传的临时目录（桶名不能以 . 开头，不会与桶冲突）
        private string UploadDir(string uploadId)
        {
            string dir = Path.Combine(_root, ".uploads", uploadId);
            if (!Directory.Exists(dir))
                throw new OssException("NoSuchUpload", "The specified upload does not exist: " + uploadId);
            return dir;
        }

        public bool DoesBucketExist(string bucketName)
        {
            return Directory.Exists(BucketDir(bucketName, false));
        }

        public void CreateBucket(string bucketName)
        {
            Directory.CreateDirectory(BucketDir(bucketName, false));
        }

        // 权限以枚举上的 StringValue 文本记在 .acl/<bucket>
        public void SetBucketAcl(string bucketName, Enum acl)
        {
            // The ACL is only recorded in a file, and no other method of this stub reads it. The
            // OSS service applies a bucket's ACL to requests.
            BucketDir(bucketName);
            var attr = (StringValueAttribute)Attribute.GetCustomAttribute(acl.GetType().GetField(acl.ToString()), typeof(StringValueAttribute));
            Directory.CreateDirectory(Path.Combine(_root, ".acl"));
            File.WriteAllText(Path.Combine(_root, ".acl", bucketName), attr != null ? attr.Value : acl.ToString());
        }

        public bool DoesObjectExist(string bucketName, string key)
        {
            return File.Exists(ObjectPath(bucketName, key));
        }

        public OssObject GetObject(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (!File.Exists(path))
                throw new OssException("NoSuchKey", "The specified key does not exist: " + key);
            return new OssObject { Content = File.OpenRead(path) };
        }

        public PutObjectResult PutObject(PutObjectRequest request)
        {
            string path = ObjectPath(request.BucketName, request.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            Stream input = request.Content;
            long total = input.CanSeek ? input.Length - input.Position : -1, done = 0;
            using (var fs = File.Create(path))
            {
                byte[] buf = new byte[8192];
                int len;
                while ((len = input.Read(buf, 0, buf.Length)) > 0)
                {
                    fs.Write(buf, 0, len);
                    done += len;
                    request.OnProgress(new StreamTransferProgressArgs(done, total < 0 ? done : total));
                }
            }
            return new PutObjectResult { ContentLength = done, HttpStatusCode = HttpStatusCode.OK };
        }

        public IAsyncResult BeginPutObject(string bucketName, string key, Stream content, ObjectMetadata metadata, AsyncCallback callback, object state)
        {
            // The metadata argument is dropped, so content type, cache control and user metadata
            // are not kept. The SDK sends them with the object.
            var task = Task.Factory.StartNew(s => PutObject(new PutObjectRequest(bucketName, key, content)), state);
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult)
        {
            return ((Task<PutObjectResult>)asyncResult).GetAwaiter().GetResult();
        }

        // 每页最多 100 个对象（服务的默认值），从 Marker 之后的键开始
        public ObjectListing ListObjects(ListObjectsRequest request)
        {
            string dir = BucketDir(request.BucketName);
            var keys = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(dir.Length + 1).Replace(Path.DirectorySeparatorChar, '/'))
                .Where(k => request.Marker == null || string.CompareOrdinal(k, request.Marker) > 0)
                .OrderBy(k => k, StringComparer.Ordinal).ToList();
            var page = keys.Take(100).ToList();
            return new ObjectListing
            {
                ObjectSummaries = page.Select(k => new OssObjectSummary { Key = k }).ToList(),
                IsTruncated = keys.Count > page.Count,
                NextMarker = keys.Count > page.Count ? page.Last() : null
            };
        }

        public void DeleteObject(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (File.Exists(path))
                File.Delete(path);
        }

        public InitiateMultipartUploadResult InitiateMultipartUpload(InitiateMultipartUploadRequest request)
        {
            BucketDir(request.BucketName);
            string uploadId = Guid.NewGuid().ToString("N");
            string dir = Path.Combine(_root, ".uploads", uploadId);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "key"), request.BucketName + "\n" + request.Key);
            return new InitiateMultipartUploadResult { UploadId = uploadId };
        }

        // 从流的当前位置读取 PartSize 字节作为一个分片
        public UploadPartResult UploadPart(UploadPartRequest request)
        {
            string path = Path.Combine(UploadDir(request.UploadId), request.PartNumber.ToString());
            using (var fs = File.Create(path))
            {
                byte[] buf = new byte[8192];
                long left = request.PartSize;
                int len;
                while (left > 0 && (len = request.InputStream.Read(buf, 0, (int)Math.Min(buf.Length, left))) > 0)
                {
                    fs.Write(buf, 0, len);
                    left -= len;
                }
            }
            return new UploadPartResult { PartETag = new PartETag(request.PartNumber, ETagOf(path)) };
        }

        public PartListing ListParts(ListPartsRequest request)
        {
            var parts = Directory.GetFiles(UploadDir(request.UploadId))
                .Where(f => Path.GetFileName(f) != "key")
                .Select(f => new Part { PartNumber = int.Parse(Path.GetFileName(f)), ETag = ETagOf(f), Size = new FileInfo(f).Length })
                .OrderBy(p => p.PartNumber).ToList();
            return new PartListing { Parts = parts };
        }

        // 按 PartETags 顺序校验并拼接分片，得到完整对象
        public CompleteMultipartUploadResult CompleteMultipartUpload(CompleteMultipartUploadRequest request)
        {
            // Part order and part sizes go unchecked in this stub. The OSS service rejects part
            // numbers that are not ascending, and parts other than the last that fall below its
            // minimum size.
            string dir = UploadDir(request.UploadId);
            string target = ObjectPath(request.BucketName, request.Key);
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            string temp = Path.Combine(dir, "object");
            using (var output = File.Create(temp))
            {
                foreach (var tag in request.PartETags)
                {
                    string part = Path.Combine(dir, tag.PartNumber.ToString());
                    if (!File.Exists(part) || ETagOf(part) != tag.ETag)
                        throw new OssException("InvalidPart", "One or more of the specified parts could not be found: " + tag.PartNumber);
                    using (var input = File.OpenRead(part))
                        input.CopyTo(output);
                }
            }
            if (File.Exists(target))
                File.Delete(target);
            File.Move(temp, target);
            Directory.Delete(dir, true);
            return new CompleteMultipartUploadResult();
        }

        public void AbortMultipartUpload(AbortMultipartUploadRequest request)
        {
            Directory.Delete(UploadDir(request.UploadId), true);
        }

        private static string ETagOf(string path)
        {
            using (var md5 = MD5.Create())
            using (var fs = File.OpenRead(path))
                return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
        }
    }
}
