using System.Collections.Generic;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 期刊用户的结果过滤：不计数的体例检查类型、计数的参考文献错误码
    /// </summary>
    public static class JournalData
    {
        public static List<string> bookResultRemoved = new List<string> { "章节编号", "图书目录" };
        public static List<string> JournalRefResultV1 = new List<string> { "1", "2", "3", "4", "5" };
    }
}
