using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 批量查重选择稿件：列出文件夹中的docx，确定时以ConfirmEvent交出勾选的稿件
    /// </summary>
    public class MutiDup : Form
    {
        public class ConfirmEventArgs : EventArgs
        {
            public List<string> docNames;
        }

        public delegate void ConfirmEventHandler(object sender, ConfirmEventArgs e);

        public static event ConfirmEventHandler ConfirmEvent;

        private readonly CheckedListBox _files = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public MutiDup(string folder)
        {
            Text = "批量查重";
            Width = 420;
            Height = 360;
            foreach (string f in Directory.GetFiles(folder, "*.docx"))
                _files.Items.Add(f);
            Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                ConfirmEvent?.Invoke(this, new ConfirmEventArgs { docNames = _files.CheckedItems.Cast<string>().ToList() });
                Close();
            };
            Controls.Add(_files);
            Controls.Add(ok);
        }
    }
}
