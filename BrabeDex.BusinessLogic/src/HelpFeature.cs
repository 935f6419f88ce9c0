namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 帮助：在浏览器中打开服务端的帮助页
    /// </summary>
    public class HelpFeature
    {
        public void ClickHelpButton(string name)
        {
            new WebHandle(name, "帮助").Open(string.Empty);
        }
    }
}
