using Founder.Proofread.Log;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 查重结果：读取保存的查重结果（PdfDupInfo 列表），每个基准句一组，列出与之重复的句子
    /// </summary>
    public class DupCheck : Form
    {
        private readonly ListView lvDup = new ListView { Name = "lvDup", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };

        public DupCheck(string dupFile, string fileName)
        {
            Text = string.IsNullOrEmpty(fileName) ? "查重结果" : "查重结果 - " + fileName;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(760, 420);
            lvDup.Columns.Add("页码", 60);
            lvDup.Columns.Add("句序", 60);
            lvDup.Columns.Add("相似", 70);
            lvDup.Columns.Add("内容", 540);
            Controls.Add(lvDup);

            List<PdfDupInfo> dups = new List<PdfDupInfo>();
            try
            {
                dups = JsonConvert.DeserializeObject<List<PdfDupInfo>>(File.ReadAllText(dupFile)) ?? dups;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            ListViewGroup group = null;
            foreach (PdfDupInfo dup in dups)
            {
                if (dup.baseSentence == 1 || group == null)
                {
                    group = new ListViewGroup("基准句：" + dup.content);
                    lvDup.Groups.Add(group);
                }
                lvDup.Items.Add(new ListViewItem(new[] { dup.pageIndex.ToString(), dup.pindex.ToString(), dup.percDes, dup.content }, group));
            }
        }
    }
}
