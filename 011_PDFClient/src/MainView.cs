using BrabeDex.Common;
using Logic;
using System.Drawing;
using System.Windows.Forms;

namespace PDFClient
{
    /// <summary>
    /// 主页面：审校任务信息
    /// </summary>
    public class MainView : Sunny.UI.UIPage
    {
        public delegate void DelegateResizeLogout(bool logout);
        /// <summary>
        /// 页面发现用户已退出时通知主窗体切换为未登录状态
        /// </summary>
        public event DelegateResizeLogout resizeLogoutChange;

        private readonly MainMenus _owner;
        private readonly Label _lbInfo = new Label { Dock = DockStyle.Top, Height = 30, Font = new Font("微软雅黑", 9F), ForeColor = Color.DimGray };

        public MainView(MainMenus owner)
        {
            _owner = owner;
            BackColor = Color.White;
            Controls.Add(_lbInfo);
        }

        /// <summary>
        /// 提交新任务前清除提示信息
        /// </summary>
        public void ClearInfo()
        {
            _lbInfo.Text = string.Empty;
        }

        /// <summary>
        /// 用户退出时清空任务列表
        /// </summary>
        public bool UserInitialization
        {
            set
            {
                if (!value)
                {
                    BasicHandle.DataHandle.ClearData();
                }
            }
        }

        /// <summary>
        /// 登录后载入该用户保存的任务，并结束退出状态
        /// </summary>
        public void LoginUserInitialization()
        {
            BasicHandle.DataHandle.ChangeUserId = FileSetting.GetSetting("UserLogin", "userId");
            BasicHandle.DataHandle.Deserialize();
            BasicHandle._logoutUser = false;
        }
    }
}
