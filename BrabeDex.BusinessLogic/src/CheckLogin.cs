using BrabeDex.Common;
using Founder.Proofread.Log;
using BrabeDex.Plugin.Core;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 登录检查：令牌有效时直接通过，否则弹出登录框
    /// </summary>
    public class CheckLogin
    {
        private readonly Source _source;

        public CheckLogin() : this(Source.PDF)
        {
        }

        public CheckLogin(Source source)
        {
            _source = source;
        }

        public bool NormalLogin()
        {
            if (UpdateCheckLogin.NormalLogin())
            {
                return true;
            }
            ReviewLogin login = new ReviewLogin(false, true);
            if (login.IsExpiry)
            {
                login.ShowDialog();
            }
            bool isLogin = login.IsClose;
            login.Close();
            return isLogin;
        }

        /// <summary>
        /// 用户退出：清除保存的登录令牌和用户名
        /// </summary>
        public void UserLogout()
        {
            FileSetting.SetSetting("UserLogin", "AuthToken", "");
            FileSetting.SetSetting("UserLogin", "userName", "");
            Logger.LogAppInfo(_source + "用户退出。");
        }
    }
}
