/*
 * Uploads a local file with user metadata plus cache and content-type headers through the
 * asynchronous Begin/End call pattern, blocking the caller until the callback fires.
 * Async_PutObject starts the upload and waits on a shared AutoResetEvent. PutObjectCallback ends
 * the call, prints the outcome and sets the event in finally, so the wait returns after a success
 * or a failure.
 */
using System;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Aliyun.OSS.Util;
using System.Threading;
using System.IO;
using System.Security.Cryptography;


namespace OSSUserLib
{
    public class AsyncPutObject
    {
        private static string endpoint = "<yourEndpoint>";
        private static string accessKeyId = "<yourAccessKeyId>";
        private static string accessKeySecret = "<yourAccessKeySecret>";
        private static string bucketName = "<yourBucketName>";
        private static string objectName = "<yourObjectName>";
        private static string localFilename = "<yourLocalFilename>";

        // 声明AutoResetEvent类变量
        private static AutoResetEvent _event = new AutoResetEvent(false);

        /// <summary>
        /// One static client, built from the static settings, is shared by the starting call and
        /// the callback.
        /// </summary>
        private static OssClient client = new OssClient(endpoint, accessKeyId, accessKeySecret);

        // 回调函数
        private static void PutObjectCallback(IAsyncResult ar)
        {
            try
            {
                // EndPutObject raises any upload error here, where it is printed rather than
                // reaching Async_PutObject.
                client.EndPutObject(ar);
                Console.WriteLine(ar.AsyncState as string);
                Console.WriteLine("Put object succeeded");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // 通知主线程继续运行
                _event.Set();
            }
        }

        public static void Async_PutObject()
        {
            try
            {
                // The file stream stays open until WaitOne returns, because the upload keeps
                // reading from it after BeginPutObject returns.
                using (var fs = File.Open(localFilename, FileMode.Open))
                {
                    var objectMeta = new ObjectMetadata();
                    objectMeta.UserMetadata.Add("mykey1", "myval1");
                    objectMeta.UserMetadata.Add("mykey2", "myval2");
                    objectMeta.CacheControl = "No-Cache";
                    objectMeta.ContentType = "text/html";

                    // This state travels with the call and comes back in the callback as
                    // AsyncState, which prints it.
                    var state = "Notice user: put object finish";

                    // header中包含：mykey1=myval1，同时指定cache-control=No-Cache
                    client.BeginPutObject(bucketName, objectName, fs, objectMeta, PutObjectCallback, state);

                    // 等待主线程挂起
                    _event.WaitOne();
                }
            }
            catch (OssException ex)
            {
                Console.WriteLine("Failed with error code: {0}; Error info: {1}. \nRequestID:{2}\tHostID:{3}",
                    ex.ErrorCode, ex.Message, ex.RequestId, ex.HostId);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failed with error info: {0}", ex.Message);
            }
        }
    }
}
