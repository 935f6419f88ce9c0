/*
 * Registers the journal plugin with the core plugin framework and supplies its event handler and
 * ribbon on demand. GetEvent and GetRibbon each create their object on the first call, passing
 * this plugin in so it can reach the application, and hand back the cached instance on later
 * calls. Initialize runs the base setup first and then subscribes to BaseClass.ButtonReview, so
 * the review button in the permission prompt starts the free word and symbol check.
 */
using BrabeDex.Plugin.Core;
using BrabeDex.BusinessLogic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using BrabeDex.Common;
using EquationConverter;
using Microsoft.Office.Core;

namespace BrabeDex.Plugin.Journal
{
    [PluginAttribute("期刊", "1.1.1.1", "")]
    public class JournalPlugIn : Core.Plugin
    {

        /// <summary>
        /// One custom task pane per check feature. No field is assigned in this class, so each
        /// stays null until code outside this class sets it.
        /// </summary>
        public Microsoft.Office.Tools.CustomTaskPane _formulaRecognitPane;           //公式识别任务窗口
        public Microsoft.Office.Tools.CustomTaskPane _imagePane;                     //图表提取任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _CorrigendumPane;               //校样侧边栏
        public Microsoft.Office.Tools.CustomTaskPane _SerialCheckPane;               //编号检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _DupCheckPane;                  //重复文本检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _SerialJournalCheckPane;        //期刊编号检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ReferenceCheckPane;            //参考文献检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _RefCheckPane;                  //参考文献检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _OutlineCheckPane;              //目录检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ImageCheckPane;                //期刊图检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _WordDicCheckPane;              //期刊词组检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _MetaCheckPane;                 //期刊元素检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _PageElementCheckPane;          //期刊页面要素检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _SubjectTermCheckPane;          //学科术语检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _OneClickCheckPane;            //一键检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ReferenceRefPane;              //参考文献引证检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ReferenceSeqPane;              //参考文献顺序检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ReferenceFormatPane;           //参考文献格式检查任务窗格
        public Microsoft.Office.Tools.CustomTaskPane _ReferenceDupPane;              //参考文献重复检查任务窗格

        public override IPluginEvent GetEvent()
        {
            // The instance is cached in the inherited _event field, so every caller gets the same
            // handler object.
            if (_event == null)
                _event = new JournalPluginEvent(this);
            return _event;
        }
        
        public override IPluginRibbon GetRibbon()
        {
            // The instance is cached in the inherited _ribbon, so the ribbon object is built once.
            if (_ribbon == null)
                _ribbon = new JournalPluginRibbon(this);
            return _ribbon;
        }

        public override void Initialize(IPluginApplication pluginApplication)
        {
            // Base initialization runs before the handler is attached. Each call to Initialize
            // adds one more handler, and each click builds a new JournalReviewClass for the
            // "WordDicCheck" key.
            base.Initialize(pluginApplication);
            // 权限提示框中的免费字词符号检查
            BaseClass.ButtonReview += (sender, e) => new JournalReviewClass(this).OnClickReview("WordDicCheck");
        }
    }
}
