/*
 * Adds a ribbon action that submits the active document to a journal chosen from a list fetched
 * from the server. OPenDocument opens a workflow task's local file from a JSON payload and keeps
 * its article id and uuid in public fields. UpLoadToServer later sends those ids together with the
 * id of the uploaded file. Each server step counts as successful only when status is the string
 * "0"; otherwise the user gets a message and the flow stops. Any exception is logged and
 * swallowed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Founder.Proofread.Log;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrabeDex.Plugin.Machine
{
    public class MachinePluginRibbon : PluginRibbon
    {
        /// <summary>
        /// Ribbon control id that triggers the upload. Clicks on any other control id are ignored
        /// by OnClickButton.
        /// </summary>
        private const string UpLoadButton = "MachineUpLoadToServer";
        private MachinePlugin _machinePlugin;
        /// <summary>工作流任务的稿件id与任务uuid，两者都有值时表示任务进行中。</summary>
        public string articleid;
        public string uuid;

        public MachinePluginRibbon(MachinePlugin plugIn)
            : base(plugIn)
        {
            _machinePlugin = plugIn;
        }

        /// <summary>
        /// 工作流任务：打开任务保存在本机的稿件(articlesavepath)，记下稿件id和任务uuid。
        /// </summary>
        public void OPenDocument(string json)
        {
            try
            {
                JObject job = JObject.Parse(json);
                // Word's COM Open takes every argument by ref as object, so even constants are
                // boxed into locals. Type.Missing leaves an argument at its default.
                object fileName = (string)job["articlesavepath"];
                object readOnly = false;
                object visible = true;
                object missing = Type.Missing;
                _machinePlugin.GetApplication().CesApplication.Application.Documents.Open(ref fileName, ref missing, ref readOnly, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref visible,
                    ref missing, ref missing, ref missing, ref missing);
                // The ids are stored only after Open succeeds. If parsing or Open throws, the
                // previous task's ids stay in place.
                articleid = (string)job["articleid"];
                uuid = (string)job["uuid"];
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        public override void OnClickButton(IRibbonControl control)
        {
            if (control.Id == UpLoadButton)
            {
                UpLoadToServer();
            }
        }

        /// <summary>
        /// 提交期刊：选择刊物，保存并上传当前稿件，再把稿件与任务提交到所选刊物。
        /// </summary>
        private void UpLoadToServer()
        {
            try
            {
                string host = "http://" + FileSetting.GetSetting("ReviewProperty", "HttpHost");
                JToken list = JsonConvert.DeserializeObject(Http.HttpGetRequest(host + "/book-word-provider/word/magazine/list", 30000, "magazine")) as JToken;
                // A null parse result or any status other than the string "0", including a missing
                // status, counts as failure.
                if (list == null || !"0".Equals((string)list["status"]))
                {
                    MessageBoxEx.Show("获取刊物列表失败，请稍后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }
                string magazineId;
                // The dialog is disposed once the choice is read. A null or empty id means nothing
                // was picked, and the upload ends without a message.
                using (Magazine magazine = new Magazine(list["data"].ToObject<List<MagazineMap>>()))
                {
                    magazine.ShowDialog();
                    magazineId = magazine.GetMagazineId();
                }
                if (string.IsNullOrEmpty(magazineId))
                {
                    return;
                }
                Document doc = _machinePlugin.GetApplication().CesApplication.Application.ActiveDocument;
                // Saving first makes the file read from doc.FullName include the current edits.
                doc.Save();
                JToken file = JsonConvert.DeserializeObject(Http.HttpDataStreamPost(host + "/book-file-service/file/api/reviewUpload", doc.FullName, false)) as JToken;
                if (file == null || !"0".Equals((string)file["status"]))
                {
                    MessageBoxEx.Show("稿件上传失败，请检查网络后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    return;
                }
                // Task ids that were never set are sent as empty strings rather than null.
                JObject submit = new JObject(
                    new JProperty("articleId", articleid ?? ""),
                    new JProperty("uuid", uuid ?? ""),
                    new JProperty("magazineId", magazineId),
                    new JProperty("fileId", (string)file["data"]["id"]),
                    new JProperty("fileName", doc.Name));
                JToken result = JsonConvert.DeserializeObject(Http.HttpPostRequest(host + "/book-word-provider/word/article/submit", submit.ToString(), "submit", 30000)) as JToken;
                if (result != null && "0".Equals((string)result["status"]))
                {
                    MessageBoxEx.Show("稿件已提交。", MessageBoxButtons.OK, MessageBoxIcon.Information, false);
                }
                else
                {
                    // On failure the server's message field is appended when a response was
                    // parsed.
                    MessageBoxEx.Show("稿件提交失败：" + (result == null ? "" : (string)result["message"]), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }
    }
}
