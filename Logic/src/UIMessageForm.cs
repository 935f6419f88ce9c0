/*
 * A fixed-size modal message dialog with an icon, text and a right-to-left row of buttons. Callers
 * set MsgText, MsgIcon, MsgButtons and MsgTop before showing it. Each button carries a
 * DialogResult, so clicking one closes the modal form with that result.
 */
using Logic.Properties;
using System.Drawing;
using System.Windows.Forms;

namespace Logic
{
    /// <summary>
    /// 客户端提示框：图标、提示文字和按钮，由MessageBoxPC设置后模态显示
    /// </summary>
    public class UIMessageForm : Form
    {
        private readonly PictureBox _picture = new PictureBox { Location = new Point(20, 24), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.Zoom };
        private readonly Label _label = new Label { Location = new Point(64, 20), Size = new Size(300, 70), Font = new Font("微软雅黑", 9F) };
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };

        public UIMessageForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 140);
            Controls.AddRange(new Control[] { _picture, _label, _buttons });
        }

        public string MsgText
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        /// <summary>
        /// Write-only. Error shares the exclamation image, and any value not handled explicitly,
        /// including None, gets the information image.
        /// </summary>
        public MessageBoxIcon MsgIcon
        {
            set
            {
                // Asterisk与Information、Exclamation与Warning取值相同
                if (value == MessageBoxIcon.Question)
                    _picture.Image = Resource1.问号图标;
                else if (value == MessageBoxIcon.Exclamation || value == MessageBoxIcon.Error)
                    _picture.Image = Resource1.叹号图标;
                else
                    _picture.Image = Resource1.信息提示图标;
            }
        }

        public MessageBoxButtons MsgButtons
        {
            set
            {
                // Cleared first, so setting the property twice does not stack buttons.
                _buttons.Controls.Clear();
                switch (value)
                {
                    // With right-to-left flow the first button added sits rightmost: No is on the
                    // right and Yes to its left. Any value other than YesNo, such as OKCancel,
                    // falls back to a single OK.
                    case MessageBoxButtons.YesNo: AddButtons(DialogResult.No, DialogResult.Yes); break;
                    default: AddButtons(DialogResult.OK); break;
                }
            }
        }

        public bool MsgTop
        {
            set => TopMost = value;
        }

        private void AddButtons(params DialogResult[] results)
        {
            // Indexed by the numeric DialogResult value (None 0, OK 1, Cancel 2, Abort 3, Retry 4,
            // Ignore 5, Yes 6, No 7), so a value above 7 would throw.
            string[] texts = { "", "确定", "取消", "中止", "重试", "忽略", "是", "否" };
            foreach (DialogResult result in results)
            {
                _buttons.Controls.Add(new Button { Text = texts[(int)result], DialogResult = result, Name = result.ToString() });
            }
            // The last button added becomes AcceptButton, so Enter picks Yes for YesNo and OK
            // otherwise.
            AcceptButton = (IButtonControl)_buttons.Controls[_buttons.Controls.Count - 1];
        }
    }
}
