namespace BrabeDex.Common
{
    /// <summary>
    /// 图片版式：嵌入型或浮动（非嵌入）
    /// </summary>
    public enum ImageLayout
    {
        Inline,
        Block
    }
}
