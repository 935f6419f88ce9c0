/*
 * Records this assembly's file name in BrabeDex.Common.PluginName, then runs MainMenus as the main
 * form. The two Application settings must come before any window is created, or WinForms throws.
 */
using System;
using System.Windows.Forms;

namespace PDFClient
{
    static class Program
    {
        /// <summary>
        /// PDF审校客户端入口
        /// </summary>
        [STAThread]
        static void Main()
        {
            // 在线升级读取本程序的版本
            BrabeDex.Common.PluginName._pluginDllName = System.IO.Path.GetFileName(typeof(Program).Assembly.Location);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainMenus());
        }
    }
}
