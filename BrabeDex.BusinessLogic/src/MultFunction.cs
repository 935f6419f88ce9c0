using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校完成提示：用时、结果数；有结果时“查看报告”按钮返回OK
    /// </summary>
    public class MultFunction : Form
    {
        private readonly Label _info = new Label { Dock = DockStyle.Fill };
        private readonly TextBox _difference = new TextBox { Dock = DockStyle.Bottom, Multiline = true, ReadOnly = true, Height = 80, ScrollBars = ScrollBars.Vertical };
        private readonly Button _report = new Button { Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };

        public MultFunction()
        {
            Width = 360;
            Height = 240;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(_info);
            Controls.Add(_difference);
            Controls.Add(_report);
        }

        public void SetReivewInfo(string time, string result, string title, string buttonTip, bool isVisible, string difference)
        {
            Text = title;
            _info.Text = time + "\r\n" + result;
            _report.Text = buttonTip;
            _report.Visible = isVisible;
            _difference.Text = difference;
            _difference.Visible = !string.IsNullOrEmpty(difference);
        }
    }
}
