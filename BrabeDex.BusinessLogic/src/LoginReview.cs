namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 访问服务端前的登录检查
    /// </summary>
    public static class LoginReview
    {
        /// <summary>
        /// 令牌有效，或令牌失效后在登录框中重新登录成功
        /// </summary>
        public static bool JudgeHttpEnvironment()
        {
            return new CheckLogin().NormalLogin();
        }
    }
}
