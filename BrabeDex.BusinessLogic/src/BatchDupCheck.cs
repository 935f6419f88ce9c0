using Newtonsoft.Json.Linq;
using System.IO;
using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 批量查重结果：每个重复句一行（稿件、是否基准句、内容）
    /// </summary>
    public class BatchDupCheck : Form
    {
        public BatchDupCheck(BatchDupInfo info)
        {
            Text = "批量查重";
            Width = 640;
            Height = 420;
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("稿件", 160);
            list.Columns.Add("类型", 80);
            list.Columns.Add("内容", 380);
            foreach (JToken d in JArray.Parse(File.ReadAllText(info.JsonPath)))
            {
                int doc = (int)d["pageIndex"] - 1;
                string name = doc >= 0 && doc < info.TxtName.Length ? Path.GetFileName(info.TxtName[doc]) : "";
                list.Items.Add(new ListViewItem(new[] { name, (string)d["percDes"], (string)d["content"] }));
            }
            Controls.Add(list);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = info.Time + "  重复" + list.Items.Count + "条" });
        }
    }
}
