/*
 * Members are lowercase extensions without the dot, so tiff matches .tiff but not .tif.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 文档中图片文件的类型（按扩展名，不区分大小写解析）
    /// </summary>
    public enum ImageType
    {
        jpg,
        jpeg,
        emf,
        wmf,
        png,
        gif,
        bmp,
        tiff,
        eps,
        svg
    }
}
