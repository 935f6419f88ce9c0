namespace BrabeDex.Common
{
    /// <summary>
    /// 表头复选框点击后的新状态
    /// </summary>
    public delegate void CheckBoxClickedHandler(bool state);
}
