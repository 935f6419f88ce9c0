/*
 * Builds a modal WinForms dialog instead of the system message box, with Chinese button captions.
 * The public overloads supply the plugin name as caption and pick the topmost state; the owner
 * overload always uses false. All of them call one private Show that lays out icon, text and
 * buttons in a two-column table and returns the clicked DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrabeDex.Common
{
    /// <summary>
    /// 插件的模态提示框
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text)
        {
            return Show(null, text, PluginName._pluginName, MessageBoxButtons.OK, MessageBoxIcon.Information, true);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon, bool top = true)
        {
            return Show(null, text, PluginName._pluginName, buttons, icon, top);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(null, text, caption, buttons, icon, true);
        }

        public static DialogResult Show(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, PluginName._pluginName, buttons, icon, false);
        }

        private static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, bool top)
        {
            // The using block disposes the form and its controls, since a form shown with
            // ShowDialog is not disposed when it closes.
            using (Form form = new Form())
            {
                form.Text = caption;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.TopMost = top;
                // GrowAndShrink auto-sizing lets the form fit its table, so no fixed size is
                // needed.
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                form.Padding = new Padding(12);

                TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2 };
                // Icons other than the four mapped kinds come back null, leaving the left cell
                // empty.
                Icon sysIcon = GetIcon(icon);
                if (sysIcon != null)
                    table.Controls.Add(new PictureBox { Image = sysIcon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize }, 0, 0);
                // MaximumSize 420 by 0 wraps long text at 420 pixels while the label still grows
                // downward.
                table.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new Size(420, 0), Margin = new Padding(8) }, 1, 0);

                // With right-to-left flow the first added button lands rightmost, so the loop adds
                // from last to first and YesNoCancel reads Yes, No, Cancel from left to right.
                FlowLayoutPanel panel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill };
                DialogResult[] results = GetResults(buttons);
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    Button bt = new Button { Text = GetButtonText(results[i]), DialogResult = results[i] };
                    panel.Controls.Add(bt);
                    // The first result becomes the Enter default, e.g. Yes for YesNo.
                    if (i == 0) form.AcceptButton = bt;
                    // Esc maps to Cancel when present, or to the sole button for OK; YesNo and
                    // AbortRetryIgnore have no Esc button.
                    if (results[i] == DialogResult.Cancel || results.Length == 1) form.CancelButton = bt;
                }
                table.Controls.Add(panel, 1, 1);
                form.Controls.Add(table);
                // With no owner, ShowDialog makes the dialog modal to the currently active window.
                return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
            }
        }

        private static Icon GetIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information: return SystemIcons.Information;
                case MessageBoxIcon.Warning: return SystemIcons.Warning;
                case MessageBoxIcon.Error: return SystemIcons.Error;
                case MessageBoxIcon.Question: return SystemIcons.Question;
                default: return null;
            }
        }

        /// <summary>
        /// Unlisted values, OK included, fall back to a single OK button.
        /// </summary>
        private static DialogResult[] GetResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel: return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.YesNo: return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel: return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.RetryCancel: return new[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore: return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                default: return new[] { DialogResult.OK };
            }
        }

        /// <summary>
        /// Any result not listed above, Ignore included, gets the last caption.
        /// </summary>
        private static string GetButtonText(DialogResult result)
        {
            switch (result)
            {
                case DialogResult.OK: return "确定";
                case DialogResult.Cancel: return "取消";
                case DialogResult.Yes: return "是";
                case DialogResult.No: return "否";
                case DialogResult.Retry: return "重试";
                case DialogResult.Abort: return "中止";
                default: return "忽略";
            }
        }
    }
}
