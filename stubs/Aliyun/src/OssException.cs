// Stand-in for the Aliyun OSS error type and the string-value attribute that 005's enum copy carries.
using System;

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
            RequestId = Guid.NewGuid().ToString("N");
            HostId = Environment.MachineName;
        }
        public string ErrorCode { get; }
        public string RequestId { get; }
        public string HostId { get; }
    }
}

namespace Aliyun.OSS.Util
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value) { Value = value; }
        public string Value { get; }
    }
}
