namespace BrabeDex.Common
{
    /// <summary>
    /// 用户版本与类型
    /// </summary>
    public static partial class Utility
    {
        public enum ReviewVersion
        {
            Low,
            High
        }

        public enum ReviewUserType
        {
            普通,
            开放日
        }

        /// <summary>
        /// 当前用户的版本，由 GetReviewVersion 按登录时保存的权限设置
        /// </summary>
        public static ReviewVersion UserReviewVersion = ReviewVersion.Low;

        public static ReviewUserType UserType = ReviewUserType.普通;

        /// <summary>
        /// 专业版（permission 或 orgId 为 1）为 High，否则为 Low
        /// </summary>
        public static ReviewVersion GetReviewVersion()
        {
            bool pro = "1".Equals(FileSetting.GetSetting("UserLogin", "permission")) || "1".Equals(FileSetting.GetSetting("UserLogin", "orgId"));
            UserReviewVersion = pro ? ReviewVersion.High : ReviewVersion.Low;
            return UserReviewVersion;
        }
    }
}
