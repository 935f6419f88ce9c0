using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json.Linq;
using System;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 每日审校次数限制
    /// </summary>
    public class ReviewLimit
    {
        public bool GroupValidation(string buttonName, out bool click)
        {
            click = false;
            try
            {
                string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getUserReviewLimit";
                string response = Http.HttpGetRequest(url, 30000, "getUserReviewLimit");
                JToken json = string.IsNullOrEmpty(response) ? null : JToken.Parse(response);
                if (json != null && json["status"].ToString().Equals("0") && (int)json["data"]["maxLimit"] - (int)json["data"]["usedCount"] < 1)
                {
                    MessageBox.Show("今日审校次数已用完，请明日再试。", PluginName._pluginName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            return true;
        }
    }
}
