/*
 * Lets the user edit one formula recognition result and insert it. SetDocument loads the result
 * text file and decides whether Insert is allowed, and SetImage shows the original and recognised
 * images. Insert_Click saves the edited text back to the same file and has MathType put the
 * formula on the clipboard. It then raises InsertMTEvent so the subscriber can do the replacement.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using BrabeDex.Common;
using EquationConverter;
using Document = Microsoft.Office.Interop.Word.Document;

namespace BrabeDex.Plugin.Journal
{
    /// <summary>
    /// 单条识别结果的编辑窗口：左为原图、右为识别结果图，下为结果文本（LaTeX 或 MathML）；
    /// “插入”保存文本、经MathType放到剪贴板，再通知面板用剪贴板上的公式替换原图
    /// </summary>
    public class FormulaIntermForm : Form
    {
        private readonly PictureBox _origin = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill };
        private readonly PictureBox _result = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, Dock = DockStyle.Fill };
        private readonly TextBox _text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Bottom, Height = 100 };
        private readonly Button _insert = new Button { Text = "插入", Dock = DockStyle.Bottom };
        private string _path;
        /// <summary>
        /// Decides whether MathType reads the file as MathML or as TeX.
        /// </summary>
        private bool _isMathML;

        public event Action InsertMTEvent;

        public FormulaIntermForm()
        {
            Text = "公式编辑";
            Width = 600;
            Height = 400;
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            split.Panel1.Controls.Add(_origin);
            split.Panel2.Controls.Add(_result);
            // WinForms docks from the last-added control backwards. So the button takes the bottom
            // edge, the text box sits above it, and the split fills what is left.
            Controls.Add(split);
            Controls.Add(_text);
            Controls.Add(_insert);
            _insert.Click += Insert_Click;
        }

        /// <summary>
        /// path为识别结果文件；isImage为原图尚未替换成公式（只有这时可插入）
        /// </summary>
        public void SetDocument(Document document, string path, bool isImage, bool isMathML)
        {
            _path = path;
            _isMathML = isMathML;
            // A missing file gives empty text and also disables Insert below.
            _text.Text = File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : string.Empty;
            _insert.Enabled = isImage && File.Exists(path);
        }

        public void SetImage(Image origin, Image result)
        {
            _origin.Image = origin;
            _result.Image = result;
        }

        private void Insert_Click(object sender, EventArgs e)
        {
            // The file is written first because MathType converts from the file, not from the text
            // box. The edits stay saved even if the conversion then fails.
            File.WriteAllText(_path, _text.Text, Encoding.UTF8);
            // With no subscriber to InsertMTEvent, a successful conversion just leaves the formula
            // on the clipboard.
            if (new MathTypeManager().LocalToClipboard(_isMathML ? TextFileTypeEnum.MML : TextFileTypeEnum.TeX, _path))
                InsertMTEvent?.Invoke();
            else
                MessageBoxEx.Show("公式转换失败，请检查公式内容。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
