/*
 * Plain mutable width and height pair with no validation.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 图片尺寸（磅）
    /// </summary>
    public class ImageSize
    {
        public float Width;
        public float Height;
    }
}
