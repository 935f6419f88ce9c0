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
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainMenus());
        }
    }
}
