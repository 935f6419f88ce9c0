namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 一次字词审校的选项：按钮、结果窗格切换按钮、结果所在命名空间与标题
    /// </summary>
    public class ReviewOptions
    {
        public string ControlId;
        public string NameSpace;
        public string Title;

        public ReviewOptions(string controlId, string toggleButtonId, string nameSpace, string title)
        {
            ControlId = controlId;
            NameSpace = nameSpace;
            Title = title;
        }
    }
}
