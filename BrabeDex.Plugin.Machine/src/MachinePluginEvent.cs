/*
 * Handles Word application events for the plugin. At startup it joins all command-line arguments,
 * URL-decoding each one twice. When the result holds the logonurl and articlesavepath keys, it
 * passes the brace-delimited part to the ribbon's OPenDocument. Once the ribbon holds an articleid
 * and uuid, saving a document with one of the listed names is cancelled. The other handlers defer
 * to the base class.
 */
using BrabeDex.Plugin.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Web;

namespace BrabeDex.Plugin.Machine
{
    public class MachinePluginEvent : BrabeDex.Plugin.Core.PluginEvent
    {
        private MachinePlugin _machinePlugin;

        public MachinePluginEvent(MachinePlugin plugIn)
            : base(plugIn)
        {
            this._machinePlugin = plugIn;
        }

        public override bool Startup(object sender, EventArgs e)
        {
            string str = null;
            string[] commandLineArgs = Environment.GetCommandLineArgs();
            foreach (string s in commandLineArgs)
            {
                // Each argument is decoded twice, so a twice-encoded value such as %257B becomes
                // %7B and then {.
                string str3 = HttpUtility.UrlDecode(s.ToString(), System.Text.Encoding.UTF8); 
                string str4 = HttpUtility.UrlDecode(str3, System.Text.Encoding.UTF8); 
                str += str4.ToString();//参数解码 
            }
            Founder.Proofread.Log.Logger.LogAppInfo("MachinePress接收参数：" + str);
            // This call makes sure the ribbon exists before any branch below uses it.
            this._plugIn.GetRibbon();
            // Only text that has no "<xml>" and contains both keys is treated as an open request.
            if ((!str.Contains("<xml>")) && str.Contains("logonurl") && str.Contains("articlesavepath"))
            {
                // These two steps keep the text from the first { to the last }, so 'a={x:{y}}z'
                // becomes '{x:{y}}'.
                str = str.Substring(str.IndexOf("{"));
                str = str.Substring(0, str.LastIndexOf("}") + 1);

                BrabeDex.Plugin.Machine.MachinePluginRibbon machinePluginRibbon = this._plugIn.GetRibbon() as MachinePluginRibbon;
                machinePluginRibbon.OPenDocument(str);
            }

            return base.Startup(sender, e);
        }

        public override bool DocumentOpen(Document document)
        {

            return base.DocumentOpen(document);
        }

        public override bool DocumentChange()
        {

            return base.DocumentChange();
        }
        public override bool DocumentBeforeClose(Document document, ref bool cancel)
        {
            BrabeDex.Plugin.Machine.MachinePluginRibbon machinePluginRibbon = this._plugIn.GetRibbon() as MachinePluginRibbon;
            if (machinePluginRibbon != null)
            {
                // Only these two document names force cancel to false; otherwise the caller's
                // cancel value passes through unchanged.
                if (document.FullName == "文档 1" || document.FullName == "文档1")
                {
                    cancel = false;
                    return base.DocumentBeforeClose(document, ref cancel);
                }
            }
            return base.DocumentBeforeClose(document, ref cancel);
        }

        public override bool DocumentBeforeSave(Document document, ref bool saveAsUI, ref bool cancel)
        {
            BrabeDex.Plugin.Machine.MachinePluginRibbon machinePluginRibbon = this._plugIn.GetRibbon() as MachinePluginRibbon;
            if (!string.IsNullOrEmpty(machinePluginRibbon.articleid)
                && !string.IsNullOrEmpty(machinePluginRibbon.uuid))
            {
                // While an article is loaded, saving a document under either of these names is
                // cancelled.
                if (document.FullName == "文档 1" || document.FullName == "文档1")
                {
                    cancel = true;
                    return base.DocumentBeforeSave(document, ref saveAsUI, ref cancel);
                }
            }
            return base.DocumentBeforeSave(document, ref saveAsUI, ref cancel);
        }

        public override void WindowSelectionChange(Selection selection)
        {
            base.WindowSelectionChange(selection);
        }

        public override void Application_WindowBeforeDoubleClick(Selection Sel, ref bool Cancel)
        {
            base.Application_WindowBeforeDoubleClick(Sel, ref Cancel);
        }
    }
}
