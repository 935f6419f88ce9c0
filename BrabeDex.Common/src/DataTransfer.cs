/*
 * Builds a dated remote key and uploads with either the Aliyun multipart client or the generic OSS
 * client. A non-zero return code or any exception is logged and turned into an empty string.
 */
using System;
using System.IO;
using Founder.Proofread.Log;
using OSSUserLib;

namespace BrabeDex.Common
{
    /// <summary>
    /// 通过对象存储上传文件
    /// </summary>
    public static class DataTransfer
    {
        /// <summary>
        /// 上传到服务端指定的存储（mode：aliyunOSS / founderOSS / ftp），返回存储中的路径，失败返回空串。
        /// simple 为false时（大文件）阿里云使用分片上传。
        /// </summary>
        public static string UploadFile(string file, string mode, string accessKey, string secretKey, string endPoint, string bucketName, bool simple = true)
        {
            try
            {
                // Example: a local file a.pdf becomes pdfReview/<local date as yyyyMMdd>/a.pdf,
                // keyed only by file name.
                string remote = string.Format("pdfReview/{0:yyyyMMdd}/{1}", DateTime.Now, Path.GetFileName(file));
                // Modes other than aliyunOSS ignore simple.
                int ret = !simple && "aliyunOSS".Equals(mode)
                    ? new AliyunOSSUser(endPoint, accessKey, secretKey, bucketName).PartsUpload(file, remote)
                    : new OSSUser(mode, accessKey, secretKey, endPoint, bucketName).UploadFile(file, remote);
                if (ret == 0)
                    return remote;
                Logger.LogAppInfo(string.Format("上传文件{0}到{1}失败，返回{2}", file, mode, ret));
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return string.Empty;
        }
    }
}
