/*
 * Key pair that DeleteReviewIgnore matches against stored text and type.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 一条本机忽略词条：词与审校类型
    /// </summary>
    public class IgnoreWordsType
    {
        public string IgnorWords;
        public string ReviewType;
    }
}
