namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校树中一条结果（元素名 Review）的属性名
    /// </summary>
    public class Review
    {
        public string inspectType;
    }
}
