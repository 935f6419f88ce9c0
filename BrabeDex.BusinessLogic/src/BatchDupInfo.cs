namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 批量查重结果窗口的输入：导出的原文、各稿件txt所在目录、查重JSON、稿件名、用时
    /// </summary>
    public class BatchDupInfo
    {
        public string ExportTempPath;
        public string InputPath;
        public string JsonPath;
        public string[] TxtName;
        public int Count;
        public string Time;
    }
}
