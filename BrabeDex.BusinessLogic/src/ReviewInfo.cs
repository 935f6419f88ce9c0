using System.Drawing;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校结果信息：用时、可疑内容统计与错误；“查看结果”返回OK，由调用方打开结果文件
    /// </summary>
    public class ReviewInfo : Form
    {
        private readonly Label lbTime = new Label { Name = "lbTime", Dock = DockStyle.Top, Height = 40, Font = new Font("微软雅黑", 9F) };
        private readonly Label lbResult = new Label { Name = "lbResult", Dock = DockStyle.Top, Height = 60, Font = new Font("微软雅黑", 9F) };
        private readonly Label lbError = new Label { Name = "lbError", Dock = DockStyle.Top, Height = 40, Font = new Font("微软雅黑", 9F), ForeColor = Color.Red };
        private readonly Button btOk = new Button { Name = "btOk", Text = "查看结果", DialogResult = DialogResult.OK, Width = 90 };
        private readonly Button btCancel = new Button { Name = "btCancel", Text = "关闭", DialogResult = DialogResult.Cancel, Width = 90 };

        public ReviewInfo()
        {
            Text = "审校结果";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(440, 190);
            Padding = new Padding(16, 10, 16, 0);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { btCancel, btOk });
            Controls.AddRange(new Control[] { lbError, lbResult, lbTime, buttons });
            AcceptButton = btOk;
            CancelButton = btCancel;
        }

        /// <param name="time">用时与可疑内容总数</param>
        /// <param name="result">各类可疑内容的处数</param>
        /// <param name="error">失败原因</param>
        /// <param name="isMult">综合审校（选择稿件）</param>
        /// <param name="hasResult">有结果可查看</param>
        public void SetReivewInfo(string time, string result, string error, bool isMult, bool hasResult)
        {
            Text = isMult ? "综合审校结果" : "审校结果";
            lbTime.Text = time;
            lbResult.Text = result;
            lbError.Text = error;
            btOk.Visible = hasResult;
        }
    }
}
