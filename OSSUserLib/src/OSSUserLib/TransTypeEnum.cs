namespace OSSUserLib
{
    /// <summary>
    /// OSSUser 的传输方式："aliyunOSS"、"ftp"、"founderOSS"，其余为 none
    /// </summary>
    public enum TransTypeEnum
    {
        none,
        aliyun,
        ftp,
        founder
    }
}
