/*
 * One entry of the journal list. Json.NET fills id and label by matching field names.
 */
namespace BrabeDex.Plugin.Machine
{
    /// <summary>
    /// 可提交的刊物：id与显示名称（服务器返回的JSON字段同名）。
    /// </summary>
    public class MagazineMap
    {
        public string id;
        public string label;
    }
}
