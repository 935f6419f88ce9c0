using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 审校改动文档后的通知：把文档名发给订阅者（插件据此同步结果窗格按钮）
    /// </summary>
    public class ContentControlEvent
    {
        public ContentControlEvent()
        {
        }

        public ContentControlEvent(List<string> reviewErrorTypes)
        {
        }

        public void SendUndoRedoMessage(string docName, string kind)
        {
            Founder.Proofread.Log.Logger.LogAppInfo(kind + "：" + docName);
            Messenger.Default.Send<string>(docName);
        }
    }
}
