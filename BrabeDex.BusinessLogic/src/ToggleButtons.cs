namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校结果所属的窗格切换按钮
    /// </summary>
    public enum ToggleButtons
    {
        Error,
        Format,
        WordDic,
        SubjectTerm,
        Review
    }
}
