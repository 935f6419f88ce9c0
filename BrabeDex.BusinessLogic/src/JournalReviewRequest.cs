using BrabeDex.Common;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 期刊审校请求：把文稿文字（及查重字数）交给审校服务，返回各类型查到的文字（found）与查重明细（docsim）；失败时返回null
    /// </summary>
    internal static class JournalReviewRequest
    {
        public static JObject Review(string reviewType, List<string> texts)
        {
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/journal/review";
            // 查重的句长下限取设置中的查重字数，与PDF审校一样
            int senLen;
            if (!int.TryParse(FileSetting.GetSystemSetting("DupCharNumber"), out senLen))
                senLen = 30;
            JObject body = new JObject { ["reviewType"] = reviewType, ["texts"] = new JArray(texts.ToArray()), ["senLengthLimit"] = senLen };
            string response = Http.HttpPostRequest(url, body.ToString(), "journalReview");
            if (string.IsNullOrEmpty(response))
            {
                MessageBoxEx.Show("网络服务繁忙，请稍后重试。", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, false);
                return null;
            }
            JObject json = JObject.Parse(response);
            if ((string)json["status"] != "0")
            {
                MessageBoxEx.Show((string)json["message"], System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, false);
                return null;
            }
            return (JObject)json["data"];
        }
    }
}
