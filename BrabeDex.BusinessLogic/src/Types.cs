namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 结果窗格“修改”按类型选用的改法（勘误列表与字词符号窗格各用一组名称）
    /// </summary>
    public enum Types
    {
        Default,
        NoConnector,
        Thousandth,
        Level,
        FullFormat,
        HalfFull,
        Set41,
        Thousands,
        ConnectingSymbol,
        NonEliminationSpacing,
        OrdinalContentAllOne,
        IllegalCharacter
    }
}
