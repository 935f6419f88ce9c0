/*
 * Category carried by MessageData and printed by name in its ToString, so renaming a member
 * changes the logged text.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 错误报告的类别
    /// </summary>
    public enum MessageType
    {
        UNEXPECTED,
        EXCEPTION,
        OpenDocument,
        AddFormulaImage,
        HttpRequest,
        SaveDocument,
        ChecknessForEquation,
        SetFormulaCheckState
    }
}
