namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校项的标题
    /// </summary>
    public enum Titles
    {
        Discipile,
        HistoryTime,
        Citation,
        Place,
        Knowledge,
        Fullshaped,
        Thousands,
        Unit,
        Format,
        WordDic,
        SubjectTerm,
        OneClickWordDic,
        OneClickSubjectTerm
    }
}
