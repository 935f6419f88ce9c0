namespace BrabeDex.Common
{
    public static partial class MessageUtility
    {
        /// <summary>
        /// 审校严格程度：H / M / L，未设置时为 M
        /// </summary>
        public static string GetStrictness()
        {
            string strictness = FileSetting.GetSetting("ReviewProperty", "strictness");
            return strictness == "H" || strictness == "L" ? strictness : "M";
        }
    }
}
