/*
 * Process-wide static map from image id to ImageInfo, shared through one field with no
 * synchronization.
 */
using System.Collections.Generic;

namespace BrabeDex.Common
{
    /// <summary>
    /// 当前文档的图片标记表（图片编号 -> 图片信息）
    /// </summary>
    public static class ImagePropertyObserver
    {
        public static Dictionary<string, ImageInfo> RelTable = new Dictionary<string, ImageInfo>();
    }
}
