namespace Aliyun.OSS
{
    /// <summary>
    /// Specify the data redundancy.
    /// It's available when you create a bucket.
    /// </summary>
    public enum DataRedundancyType
    {
        /// <summary>
        /// Store the data in local redundancy.
        /// </summary>
        LRS,
        /// <summary>
        /// Store the data in zone redundancy.
        /// </summary>
        ZRS
    }
}
