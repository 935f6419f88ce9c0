using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    public static class AutoUpdateLogic
    {
        /// <summary>
        /// 服务器要求强制更新时（登录时收到的更新提示），打开更新窗体；isExit 时随后退出程序
        /// </summary>
        public static void CheckForceUpdate(object application, bool isExit)
        {
            if (string.IsNullOrEmpty(FormHandle.UpdateVerInfo))
            {
                return;
            }
            FormHandle.UpdateVerInfo = "";
            new UpdateForm { NewStart = true }.ShowDialog();
            if (isExit)
            {
                Application.Exit();
            }
        }
    }
}
