/*
 * Stores the review server address under the ReviewProperty/HttpHost setting.
 */
namespace BrabeDex.Common
{
    public class WebRecord
    {
        /// <summary>
        /// 记录审校服务器地址
        /// </summary>
        public void AddReviewAddress(string url)
        {
            FileSetting.SetSetting("ReviewProperty", "HttpHost", url);
        }
    }
}
