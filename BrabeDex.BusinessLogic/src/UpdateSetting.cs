using BrabeDex.Common;
using Founder.Proofread.Log;
using Newtonsoft.Json.Linq;
using System;

namespace BrabeDex.BusinessLogic
{
    public static class UpdateSetting
    {
        /// <summary>
        /// 取得当日剩余审校次数，保存到 UserLogin/LimitChars
        /// </summary>
        public static void GetUserReviewLimit()
        {
            try
            {
                string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-review-api/api/book/getUserReviewLimit";
                string response = Http.HttpGetRequest(url, 30000, "getUserReviewLimit");
                if (string.IsNullOrEmpty(response))
                {
                    return;
                }
                JToken json = JToken.Parse(response);
                if (json["status"].ToString().Equals("0"))
                {
                    int remain = (int)json["data"]["maxLimit"] - (int)json["data"]["usedCount"];
                    FileSetting.SetSetting("UserLogin", StringDefinition.LimitChars, remain.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
