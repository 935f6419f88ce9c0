/*
 * Adds a journal-specific ribbon to the host word processor, covering the pane titles, images,
 * button clicks and task panes for each proofreading check. Ribbon button ids are the shared key:
 * InitPaneTitles maps each id to a pane title, GetCustomPane uses that title to find, remove and
 * re-add panes, and the resulting pane is stored in a matching field on the JournalPlugIn. Clicks
 * arrive through OnClickButton and OnClickToggleBotton, and queue-node selections arrive through
 * the QueueEvent.NodeSelected subscription made in the constructor. Reopening a pane always tears
 * down the existing one for the active document before building a new user control and restoring
 * its saved dock position and size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using Founder.Proofread.Log;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System.Xml;
using BrabeDex.BusinessLogic;
using Microsoft.Office.Tools;
using BrabeDex.Plugin.Journal.UserControls.CheckPane;
using System.Windows.Forms;

namespace BrabeDex.Plugin.Journal
{
    /// <summary>
    /// Ribbon for the journal plugin, layered on the core PluginRibbon, whose shared _images,
    /// _paneTitles and static _plugIn it fills and reads.
    /// </summary>
    public class JournalPluginRibbon : BrabeDex.Plugin.Core.PluginRibbon
    {
        //审校
        private const string OneClickCheckButton = "OneClickCheck";
        private const string OutLineCheckButton = "OutLineCheck";
        private const string ImageCheckButton = "ImageCheck";
        private const string WordDicCheckButton = "WordDicCheck";
        private const string RefCheckButton = "RefCheck";
        private const string MetaCheckButton = "MetaCheck";
        private const string ReferenceCheckButton = "ReferenceCheck";
        private const string PageElementCheckButton = "PageElementCheck";
        private const string SubjectTermCheckButton = "SubjectTermCheck";
        private const string FormulaRecognitionButton = "FormRecognition";
        private const string CorrigendumButton = "CorrigendumButton";


        /// <summary>
        /// Ids of the toggle buttons. OnClickToggleBotton maps each one to the matching
        /// check-button id from the group above, so it is the check-button id that keys the pane
        /// title and the pane field.
        /// </summary>
        private const string hstyOneClickTgButton = "hstyOneClick";
        private const string hstyOutLineTgButton = "hstyOutLine";
        private const string hstyImageTgButton = "hstyImage";
        private const string hstyWordDicTgButton = "hstyWordDic";
        private const string hstyRefTgButton = "hstyRef";
        private const string hstyMetaTgButton = "hstyMeta";
        private const string hstyReferenceTgButton = "hstyReference";
        private const string hstyPageElementTgButton = "hstyPageElement";
        private const string hstySubjectTermTgButton = "hstySubjectTerm";

        //参考文献相关操作
        private const string ReferenceFormatButton = "ReferenceFormat";
        private const string ReferenceSeqButton = "ReferenceSeq";
        private const string ReferenceRefButton = "ReferenceRef";
        private const string ReferenceDupButton = "ReferenceDup";


        /// <summary>
        /// Typed reference to the owning plugin. It is used to store each created pane in its
        /// per-check field and is passed into every review action and most pane controls.
        /// </summary>
        private JournalPlugIn _journalPlugIn;

        /// <summary>
        /// 样式管理
        /// </summary>
        private static NameSort _nameSort;

        /// <summary>
        /// Ids that share two behaviours. Clicks not caught by an earlier branch in OnClickButton
        /// go to OnClickStyle, and GetCustomPane restores a saved dock position and size only for
        /// these ids. FormRecognition, CorrigendumButton and DupCheck are not listed, so their
        /// panes always open at the default width.
        /// </summary>
        private List<string> CheckUILst = new List<string>() { OneClickCheckButton,OutLineCheckButton, ImageCheckButton, WordDicCheckButton, RefCheckButton, MetaCheckButton, ReferenceCheckButton, PageElementCheckButton,SubjectTermCheckButton ,
                                                   ReferenceFormatButton, ReferenceRefButton, ReferenceSeqButton, ReferenceDupButton
                                                            };


        public JournalPluginRibbon(JournalPlugIn plugIn)
            : base(plugIn)
        {
            _journalPlugIn = plugIn;
            // Subscribing here means that every queue-node selection reaches CustomPane for as
            // long as this ribbon instance lives.
            QueueEvent.NodeSelected += CustomPane;//队列栏选中的检查项打开对应窗格
            if (WordProccess.IsWPSApplication(_journalPlugIn.GetApplication().CesApplication.Application))
            {
                FileSetting.GetSystemSetting("FormRecognition").Equals("1");
            }

            // Makes sure the formula-recognition setting is never empty. A missing or empty value
            // is stored as "0", so later reads always get a value.
            if (String.IsNullOrEmpty(FileSetting.GetSystemSetting("FormRecognition")))
            {
                FileSetting.SetSystemSetting("FormRecognition", "0");
            }
        }

        protected override void InitVisibleState()
        {
            base.InitVisibleState();
        }

        protected override void InitEnableState()
        {
            base.InitPressedState();
        }

        /// <summary>
        /// Registers each ribbon image under its file name, then lets the base class add its own.
        /// The Contains guard stops a key from being added twice when initialisation runs more than
        /// once.
        /// </summary>
        protected override void InitImages()
        {
            //一键审校
            if (!_images.Contains("Joneclick.png"))
            {
                _images.Add("Joneclick.png", Properties.Resources.Joneclick);
            }
            if (!_images.Contains("Jmath.png"))
            {
                _images.Add("Jmath.png", Properties.Resources.Jmath);
            }
            if (!_images.Contains("jClear.png"))
            {
                _images.Add("jClear.png", Properties.Resources.jClear);
            }
            if (!_images.Contains("jdictionary.png"))
            {
                _images.Add("jdictionary.png", Properties.Resources.jdictionary);
            }
            if (!_images.Contains("Jfeedback.png"))
            {
                _images.Add("Jfeedback.png", Properties.Resources.Jfeedback);
            }
            if (!_images.Contains("jhistory.png"))
            {
                _images.Add("jhistory.png", Properties.Resources.jhistory);
            }
            if (!_images.Contains("Jimage.png"))
            {
                _images.Add("Jimage.png", Properties.Resources.Jimage);
            }
            if (!_images.Contains("Jlogin.png"))
            {
                _images.Add("Jlogin.png", Properties.Resources.Jlogin);
            }
            if (!_images.Contains("Jmeta.png"))
            {
                _images.Add("Jmeta.png", Properties.Resources.Jmeta);
            }
            if (!_images.Contains("Joutline.png"))
            {
                _images.Add("Joutline.png", Properties.Resources.Joutline);
            }
            if (!_images.Contains("JPagelement.png"))
            {
                _images.Add("JPagelement.png", Properties.Resources.JPagelement);
            }
            if (!_images.Contains("Jref.png"))
            {
                _images.Add("Jref.png", Properties.Resources.Jref);
            }
            if (!_images.Contains("Jreference.png"))
            {
                _images.Add("Jreference.png", Properties.Resources.Jreference);
            }
            if (!_images.Contains("Jset.png"))
            {
                _images.Add("Jset.png", Properties.Resources.Jset);
            }
            if (!_images.Contains("Jsubject.png"))
            {
                _images.Add("Jsubject.png", Properties.Resources.Jsubject);
            }
            if (!_images.Contains("Jupload.png"))
            {
                _images.Add("Jupload.png", Properties.Resources.Jupload);
            }
            if (!_images.Contains("Jwordic.png"))
            {
                _images.Add("Jwordic.png", Properties.Resources.Jwordic);
            }
            //参考文献
            if (!_images.Contains("Jrefonly.png"))
            {
                _images.Add("Jrefonly.png", Properties.Resources.Jrefonly);
            }
            if (!_images.Contains("jseq.png"))
            {
                _images.Add("jseq.png", Properties.Resources.jseq);
            }
            if (!_images.Contains("JGB.png"))
            {
                _images.Add("JGB.png", Properties.Resources.JGB);
            }
            if (!_images.Contains("Jlogout.png"))
            {
                _images.Add("Jlogout.png", Properties.Resources.Jlogout);
            }
            if (!_images.Contains("Jrefdup.png"))
            {
                _images.Add("Jrefdup.png", Properties.Resources.Jrefdup);
            }

            // The journal images are added before the base images, so if both use the same name,
            // the guard keeps the journal version.
            base.InitImages();
        }


        /// <summary>
        /// 和按钮ID一致
        /// </summary>
        protected override void InitPaneTitles()
        {
            // Each key must equal a button id, because GetCustomPane looks titles up with the id
            // it is given; an id missing from this table cannot be opened as a pane. The title
            // text is also how existing panes are found and removed.
            if (!_paneTitles.Contains(OutLineCheckButton))
            {
                _paneTitles.Add(OutLineCheckButton, "大纲检查");
            }
            if (!_paneTitles.Contains(ImageCheckButton))
            {
                _paneTitles.Add(ImageCheckButton, "图片检查");
            }

            if (!_paneTitles.Contains(WordDicCheckButton))
            {
                _paneTitles.Add(WordDicCheckButton, "字词符号");
            }
            if (!_paneTitles.Contains(RefCheckButton))
            {
                _paneTitles.Add(RefCheckButton, "引用检查");
            }
            if (!_paneTitles.Contains(MetaCheckButton))
            {
                _paneTitles.Add(MetaCheckButton, "元数据检查");
            }
            if (!_paneTitles.Contains(ReferenceCheckButton))
            {
                _paneTitles.Add(ReferenceCheckButton, "参考文献");
            }
            if (!_paneTitles.Contains(ReferenceFormatButton))
            {
                _paneTitles.Add(ReferenceFormatButton, "参考文献格式");
            }
            if (!_paneTitles.Contains(ReferenceRefButton))
            {
                _paneTitles.Add(ReferenceRefButton, "参考文献引用");
            }
            if (!_paneTitles.Contains(ReferenceSeqButton))
            {
                _paneTitles.Add(ReferenceSeqButton, "参考文献顺序");
            }
            if (!_paneTitles.Contains(ReferenceDupButton))
            {
                _paneTitles.Add(ReferenceDupButton, "参考文献查重");
            }
            if (!_paneTitles.Contains(FormulaRecognitionButton))
            {
                _paneTitles.Add(FormulaRecognitionButton, "公式识别");
            }
            if (!_paneTitles.Contains(PageElementCheckButton))
            {
                _paneTitles.Add(PageElementCheckButton, "版面要素");
            }
            if (!_paneTitles.Contains(SubjectTermCheckButton))
            {
                _paneTitles.Add(SubjectTermCheckButton, "学术名词");
            }
            if (!_paneTitles.Contains(OneClickCheckButton))
            {
                _paneTitles.Add(OneClickCheckButton, "一键审校");
            }
            if (!_paneTitles.Contains(CorrigendumButton))
            {
                _paneTitles.Add(CorrigendumButton, "勘误列表");
            }
            // The context duplicate-check pane has no constant; the literal "DupCheck" must match
            // exactly in CustomPane and in the switch in GetCustomPane.
            if (!_paneTitles.Contains("DupCheck"))
            {
                _paneTitles.Add("DupCheck", "上下文查重");
            }
            // Base titles are added after the journal ones, so under the Contains guards an id
            // already defined here keeps the journal title.
            base.InitPaneTitles();
        }

        /// <summary>
        /// Handles a node selected in the queue panel by reopening the pane for that node's button
        /// id (always with pressed true) and storing it in the plugin field for that check. An
        /// empty id does nothing, and any failure is logged rather than passed to the queue UI.
        /// </summary>
        void CustomPane(object sender, QueueEvent.NodeEventArgs node)
        {
            string buttonId = node._buttonId;
            if (!String.IsNullOrEmpty(buttonId))
            {
                try
                {
                    if (buttonId == OneClickCheckButton)
                    {
                        _journalPlugIn._OneClickCheckPane = GetCustomPane(buttonId, true);
                    }
                    // All five reference ids share one field, so opening any of them replaces
                    // whichever reference pane was stored before.
                    if (buttonId == ReferenceCheckButton || buttonId == ReferenceSeqButton || buttonId == ReferenceRefButton || buttonId == ReferenceFormatButton || buttonId == ReferenceDupButton)
                    {
                        _journalPlugIn._ReferenceCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == RefCheckButton)
                    {
                        _journalPlugIn._RefCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == MetaCheckButton)
                    {
                        _journalPlugIn._MetaCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == PageElementCheckButton)
                    {
                        _journalPlugIn._PageElementCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == ImageCheckButton)
                    {
                        _journalPlugIn._ImageCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == OutLineCheckButton)
                    {
                        _journalPlugIn._OutlineCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == WordDicCheckButton)
                    {
                        _journalPlugIn._WordDicCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == SubjectTermCheckButton)
                    {
                        _journalPlugIn._SubjectTermCheckPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == CorrigendumButton)
                    {
                        _journalPlugIn._CorrigendumPane = GetCustomPane(buttonId, true);
                    }
                    if (buttonId == "DupCheck")
                    {
                        _journalPlugIn._DupCheckPane = GetCustomPane(buttonId, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        protected override void InitPressedState()
        {
            base.InitPressedState();
        }


        /// <summary>
        /// Sends a ribbon click to the matching action by control id. The order of branches
        /// matters: WordDicCheck and SubjectTermCheck are also in CheckUILst but are caught first
        /// and go to OnClickReview, OneClickCheck goes to OnClickMultFunction, and the rest of the
        /// list goes to OnClickStyle with false. Ids that match no branch are ignored.
        /// </summary>
        public override void OnClickButton(IRibbonControl control)
        {
            if (control.Id == WordDicCheckButton || control.Id == SubjectTermCheckButton)
            {

                JournalReviewClass sciReviewClass = new JournalReviewClass(_journalPlugIn);
                sciReviewClass.OnClickReview(control.Id);
            }
            else if (control.Id == OneClickCheckButton)
            {
                JournalReviewClass sciReviewClass = new JournalReviewClass(_journalPlugIn);
                sciReviewClass.OnClickMultFunction(control.Id);
            }
            else if (CheckUILst.Contains(control.Id))//多个选项卡
            {
                // A new JournalReviewClass is built for every click, so nothing carries over
                // between clicks except what is kept on the plugin.
                JournalReviewClass sciReviewClass = new JournalReviewClass(_journalPlugIn);
                sciReviewClass.OnClickStyle(control.Id, false);
            }
            else if (control.Id == "TxtDuplicate")//上下文查重
            {
                new JournalReviewClass(_journalPlugIn).OnClickDup();
            }
            else if (control.Id == "MultTxtDuplicate")//批量查重
            {
                new JournalReviewClass(_journalPlugIn).OnClickMutiDup();
            }
            else if (control.Id == "ClearMark")//清除标记
            {
                // Clearing marks works on whatever corrigendum pane the plugin currently holds, so
                // its result depends on an earlier open of that pane.
                new JournalReviewClass(_journalPlugIn).ModifyAll(_journalPlugIn._CorrigendumPane);
            }
            else if (control.Id == "UserSet")//设置
            {
                new SettingForm().ShowDialog();
            }
            else if (control.Id == FormulaRecognitionButton)//公式识别
            {
                // Formula recognition opens its pane straight away with pressed true and
                // isToggleBotton false, which is passed to the control's constructor.
                _journalPlugIn._formulaRecognitPane = GetCustomPane(control.Id, true, false);
            }

        }

        /// <summary>
        /// Opens or closes the task pane for a button id and returns the new pane, or null. With
        /// pressed false, any existing pane with the id's title is removed and null is returned.
        /// With pressed true, the existing pane and the document's panes are removed, a control is
        /// chosen by id, added as a pane, and given its saved or default size. The name argument is
        /// passed only to the controls whose constructors take it; httpUrl is not read here.
        /// </summary>
        public CustomTaskPane GetCustomPane(string id, bool pressed = true, bool isToggleBotton = true, string name = "", string httpUrl = "")
        {
            // Stays true unless a control is built; it then takes that control's IsAccessible
            // value, which decides the final Visible setting.
            bool paneVisible = true;
            CustomTaskPane taskPane = null;
            // Panes are found by their title, not their id. For example, "OutLineCheck" maps to
            // the outline-check title, and that title string is what GetPane searches for.
            CustomTaskPane currPane = PluginRibbon._plugIn.GetApplication().CesApplication.GetPane(PluginRibbon._paneTitles[id].ToString());
            // On a close request the found pane is kept here only so that the restriction and Tag
            // can be set below, before the pane is removed near the end of the method.
            if (pressed == false)
            {
                if (currPane != null)
                {
                    taskPane = currPane;
                }
            }
            else
            {
                try
                {
                    // Panes are scoped to the active document's full name, so removal affects only
                    // the panes of the document currently in front.
                    string myDocName = PluginRibbon._plugIn.GetApplication().CesApplication.Application.ActiveDocument.FullName;
                    PluginRibbon._plugIn.GetApplication().CesApplication.RemovePane(currPane, myDocName);
                    PluginRibbon._plugIn.GetApplication().CesApplication.RemoveDocPanes(myDocName);
                    UserControl c = null;
                    // Each id gets its own control type. The five reference ids share one control
                    // and pass the id through so it knows which reference view to show. The last
                    // constructor argument of some controls is a namespace string that the control
                    // is given.
                    switch (id)
                    {
                        case ReferenceCheckButton:
                        case ReferenceFormatButton:
                        case ReferenceRefButton:
                        case ReferenceSeqButton:
                        case ReferenceDupButton:
                            c = new RreferenceCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton, id);
                            break;
                        case OneClickCheckButton:
                            c = new OneClickCheckCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case OutLineCheckButton:
                            c = new OutlineCheckCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case ImageCheckButton:
                            c = new ImageCheckCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case RefCheckButton:
                            c = new RefCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case MetaCheckButton:
                            c = new MetaCheckCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case PageElementCheckButton:
                            c = new PageElementCheckCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton);
                            break;
                        case WordDicCheckButton:
                            c = new WordDicCtrl(PluginRibbon._plugIn.GetApplication(), isToggleBotton, "http://www.founder.com/wordDic", WordDicCheckButton);
                            break;
                        case SubjectTermCheckButton:
                            c = new WordDicPanel(PluginRibbon._plugIn.GetApplication(), isToggleBotton, "http://www.founder.com/subjectTerm", SubjectTermCheckButton);
                            break;
                        case FormulaRecognitionButton:
                            c = new FormulaRecognition(PluginRibbon._plugIn.GetApplication(), isToggleBotton, "http://www.brabedex.com/formula");
                            break;
                        case CorrigendumButton:
                            c = new CorrigendumCtrl(PluginRibbon._plugIn.GetApplication(), isToggleBotton, "http://www.founder.com/wordDic", CorrigendumButton);
                            break;
                        case "DupCheck"://上下文查重
                            c = new CheckResultCtrl(PluginRibbon._plugIn.GetApplication(), _journalPlugIn, name, isToggleBotton, id);
                            break;
                    }


                    // The new control is wrapped in a pane under the same title used for lookup,
                    // so a later call with the same id finds and replaces it.
                    taskPane = PluginRibbon._plugIn.GetApplication().CesApplication.AddPane(c, PluginRibbon._paneTitles[id].ToString());
                    paneVisible = c.IsAccessible;
                }
                catch (Exception ex)
                {
                    // Any failure while removing, building or adding ends the call. Under WPS the
                    // user is also told to upgrade before the exception is logged.
                    if (WordProccess.IsWPSApplication(PluginRibbon._plugIn.GetApplication().CesApplication.Application))
                    {
                        MessageBoxEx.Show("WPS版本过低导致打开勘误表失败，请将WPS升级到最新版本后重新进行审校。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                    }
                    Logger.LogException(ex);
                    // This returns whatever was assigned before the throw, normally null, so none
                    // of the docking or visibility setup below is applied.
                    return taskPane;
                }
            }

            if (taskPane != null)
            {
                // Horizontal docking is blocked so the pane can only sit left, right or float. The
                // id is stored in the control's Tag so later code can tell which check the pane
                // belongs to.
                taskPane.DockPositionRestrict = Microsoft.Office.Core.MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoHorizontal; //禁止水平停靠
                taskPane.Control.Tag = id;
                taskPane.VisibleChanged -= new EventHandler(this.Pane_VisibleChanged);
            }

            if (pressed)
            {
                string dockPosition = string.Empty;
                string paneWidth = string.Empty;
                string paneHeight = string.Empty;
                // Saved layout values are read only for ids in CheckUILst; other ids keep empty
                // strings and fall through to the default width.
                if (CheckUILst.Contains(id))
                {
                    dockPosition = ReviewCommonLogic.GetPaneWidthValue(id, "DockPosition", true);
                    paneWidth = ReviewCommonLogic.GetPaneWidthValue(id, "Width", true);
                    paneHeight = ReviewCommonLogic.GetPaneWidthValue(id, "Height", true);
                }
                // A saved floating position is discarded along with its size, so a pane that was
                // floating reopens docked at the default width instead of at a stored position.
                if (dockPosition.Equals(MsoCTPDockPosition.msoCTPDockPositionFloating.ToString()))
                {
                    dockPosition = "";
                    paneWidth = "";
                    paneHeight = "";
                }
                // If any one of the three values is missing, only the width is set, to 530, and
                // the docking position is left as the pane was created.
                if (string.IsNullOrEmpty(dockPosition) || string.IsNullOrEmpty(paneWidth) || string.IsNullOrEmpty(paneHeight))
                {
                    taskPane.Width = 530;
                }
                else
                {
                    // The parse ignores case, so a stored name such as "msoctpdockpositionright"
                    // works. A left or right dock restores only the width (a stored "600" gives
                    // width 600); a top or bottom dock restores only the height.
                    MsoCTPDockPosition position = (MsoCTPDockPosition)Enum.Parse(typeof(MsoCTPDockPosition), dockPosition, true);
                    taskPane.DockPosition = position;
                    if (position == MsoCTPDockPosition.msoCTPDockPositionFloating)
                    {
                        taskPane.Width = int.Parse(paneWidth);
                        taskPane.Height = int.Parse(paneHeight);
                    }
                    else if (position == MsoCTPDockPosition.msoCTPDockPositionTop || position == MsoCTPDockPosition.msoCTPDockPositionBottom)
                    {
                        taskPane.Height = int.Parse(paneHeight);
                    }
                    else if (position == MsoCTPDockPosition.msoCTPDockPositionLeft || position == MsoCTPDockPosition.msoCTPDockPositionRight)
                    {
                        taskPane.Width = int.Parse(paneWidth);
                    }
                }
            }

            if (taskPane != null && pressed)
            {
                // Visibility is set last, after sizing, using the control's IsAccessible value
                // captured when it was built.
                taskPane.Visible = paneVisible;
            }
            // Close path: the pane found at the start is removed from the active document and null
            // is returned, so the caller's pane field is cleared.
            if (!pressed && currPane != null)
            {
                PluginRibbon._plugIn.GetApplication().CesApplication.RemovePane(currPane, PluginRibbon._plugIn.GetApplication().CesApplication.Application.ActiveDocument.FullName);
                taskPane = null;
            }
            return taskPane;
        }

        /// <summary>
        /// Handles the toggle buttons. The incoming pressed value is replaced with true, so every
        /// toggle click reopens a fresh pane for its check rather than closing it.
        /// </summary>
        public override void OnClickToggleBotton(IRibbonControl control, bool pressed)
        {
            pressed = true;
            // Stops early with a message when no document is open or the active document cannot be
            // read, because GetCustomPane needs ActiveDocument.
            if (!IsActiveDocument())
            {
                MessageBoxEx.Show("当前无word文档打开。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, false);
                return;
            }

            try
            {
                // Each toggle id is tested on its own rather than in an else chain. The ids are
                // all different, so at most one branch runs per click.
                if (control.Id == hstyOneClickTgButton)
                {
                    _journalPlugIn._OneClickCheckPane = GetCustomPane(OneClickCheckButton, pressed, true);
                }
                if (control.Id == hstyOutLineTgButton)
                {
                    _journalPlugIn._OutlineCheckPane = GetCustomPane(OutLineCheckButton, pressed, true);
                }
                if (control.Id == hstyImageTgButton)
                {
                    _journalPlugIn._ImageCheckPane = GetCustomPane(ImageCheckButton, pressed, true);
                }
                if (control.Id == hstyMetaTgButton)
                {
                    _journalPlugIn._MetaCheckPane = GetCustomPane(MetaCheckButton, pressed, true);
                }
                if (control.Id == hstyRefTgButton)
                {
                    _journalPlugIn._RefCheckPane = GetCustomPane(RefCheckButton, pressed, true);
                }
                if (control.Id == hstyReferenceTgButton)
                {
                    _journalPlugIn._ReferenceCheckPane = GetCustomPane(ReferenceCheckButton, pressed, true);
                }
                if (control.Id == hstyPageElementTgButton)
                {
                    _journalPlugIn._PageElementCheckPane = GetCustomPane(PageElementCheckButton, pressed, true);
                }
                if (control.Id == hstyWordDicTgButton)
                {
                    _journalPlugIn._WordDicCheckPane = GetCustomPane(WordDicCheckButton, pressed, true);
                }
                if (control.Id == hstySubjectTermTgButton)
                {
                    _journalPlugIn._SubjectTermCheckPane = GetCustomPane(SubjectTermCheckButton, pressed, true);
                }
                // The corrigendum button uses its check id directly as its toggle id, unlike the
                // other toggles.
                if (control.Id == CorrigendumButton)
                {
                    _journalPlugIn._CorrigendumPane = GetCustomPane(CorrigendumButton, pressed, true);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Copies the outlineLevels element from an XML file into the document's custom XML under
        /// the doc namespace, then saves the document. If the file's element matches the stored
        /// tree exactly, the method returns without saving. If the file has no outlineLevels child,
        /// the tree read from the document is written back unchanged and the document is saved. Any
        /// error is logged and swallowed.
        /// </summary>
        private void InsertSerialData(Document document, string xml)
        {
            try
            {
                string xmlns = "http://www.founder.com/doc";
                // The current tree is read first so it can be compared with the file's version
                // below.
                XmlNode outlineTree = Utility.LoadDocCustomTree(document, xmlns, false);
                //load xml file
                XmlDocument oriDoc = new XmlDocument();
                // A null resolver stops the loader from fetching external DTDs or entities named
                // in the file.
                oriDoc.XmlResolver = null;
                oriDoc.Load(xml);
                XmlNode sourceNode = oriDoc.DocumentElement;
                //find outrule node
                foreach (XmlNode node in sourceNode.ChildNodes)
                {
                    // Only the first direct child named outlineLevels is used, matched by local
                    // name so its namespace prefix does not matter.
                    if (node.LocalName.Equals("outlineLevels"))
                    {
                        // Comparing OuterXml is an exact text match, so differences only in
                        // attribute order or whitespace still count as a change and cause a save.
                        if (node.OuterXml.Equals(outlineTree.OuterXml))
                        {
                            return;
                        }
                        else
                        {
                            outlineTree = node;
                        }
                        break;
                    }
                }

                // The chosen outlineLevels XML is stored back under the same namespace and root
                // name, replacing what was there.
                Utility.SaveReviewTreeToDocx(document, outlineTree.OuterXml, xmlns, "outlineLevels");

                document.Save();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
        private bool IsActiveDocument()
        {
            // 检查当前文档数大于0
            int count = _journalPlugIn.GetApplication().CesApplication.Application.Documents.Count;
            // A positive document count is not enough on its own: reading ActiveDocument can still
            // throw, for example when no document window is active. That case is logged and
            // reported as no active document.
            if (count > 0)
            {
                try
                {
                    Document doc = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument;
                    return true;
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取样式管理实例
        /// </summary>
        /// <returns></returns>
        public static NameSort GetNameSortInstance()
        {
            // Lazily creates the shared style-management form and recreates it after it has been
            // disposed, so callers always get an instance that is not disposed. Being static, it
            // is shared across all ribbon instances and built from the base class's static plugin.
            if (null == _nameSort || _nameSort.IsDisposed)
            {
                _nameSort = new NameSort(PluginRibbon._plugIn.GetApplication());
            }
            return _nameSort;
        }
    }


}
