namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 体例检查结果：结果文件（根下Outline/Review/Reflost节点）与期刊结果文件（item节点）
    /// </summary>
    public class StyleResult
    {
        public bool styleSuccessed;
        public bool IsContinueReview;
        public string xmlName;
        public string journalXmlName;
    }
}
