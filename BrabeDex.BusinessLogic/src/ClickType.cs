namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校入口的类别：字词、体例、上下文查重、一键审校
    /// </summary>
    public enum ClickType
    {
        REVIEW,
        STYLE,
        DUPCHECK,
        MULTFUNCTION
    }
}
