namespace Aliyun.OSS
{
    /// <summary>
    /// Abstract grantee represent grantee to which access is assigned.
    /// </summary>
    public interface IGrantee
    {
        /// <summary>
        /// Get or set the grantee identity.
        /// </summary>
        string Identifier { get; set; }
    }

}
