using BrabeDex.Common;
using Newtonsoft.Json.Linq;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 不弹窗的登录检查（后台线程使用）：保存的令牌经服务器验证有效
    /// </summary>
    public static class UpdateCheckLogin
    {
        public static bool NormalLogin()
        {
            string token = FileSetting.GetSetting("UserLogin", "AuthToken").Trim();
            if (string.IsNullOrEmpty(token))
            {
                return false;
            }
            string url = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost") + "/book-user-provider/user/valiToken?token=" + token;
            string response = Http.HttpGetRequest(url, 30000, "valiToken");
            if (string.IsNullOrEmpty(response))
            {
                return false;
            }
            string status = JToken.Parse(response)["status"].ToString();
            // 令牌过期
            if (status.Equals("10067") || status.Equals("10089"))
            {
                FileSetting.SetSetting("UserLogin", "AuthToken", "");
            }
            return status.Equals("0");
        }
    }
}
