namespace BrabeDex.Common
{
    /// <summary>
    /// 客户端来源
    /// </summary>
    public enum Source
    {
        PDF
    }

    /// <summary>
    /// 审校区域
    /// </summary>
    public enum ReviewRegion
    {
        每日一校
    }
}
