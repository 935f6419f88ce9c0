/*
 * Runs the journal plugin's proofreading commands against the active Word manuscript: character
 * checks, style checks, a context duplicate check, a one-click run that chains three checks, a
 * batch duplicate check over chosen files, and clearing of review markup. The character, style,
 * duplicate and one-click handlers pass through Prejudge, which checks, saves and unprotects the
 * document and clears its undo list before it dispatches by ClickType to a private worker, then
 * re-protects whatever document is active afterwards. Each worker sets Word's save interval to
 * zero while its review engine runs and restores the value in a finally block. Each worker then
 * reads ActiveDocument again and opens or refreshes the matching ribbon task pane. ModifyAll
 * clears markup on a BackgroundWorker behind a modal progress form. It edits a temp copy through
 * Open XML and copies the result back over the manuscript. The reviewErrorTypeList, isMutiDup and
 * docFullNames fields carry state from one call to the next.
 */
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using Founder.Proofread.Log;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Journal
{
    /// <summary>
    /// 期刊回改核心类
    /// </summary>
    public class JournalReviewClass
    {
        /// <summary>
        /// Host plugin. It gives access to the Word application, and it holds the task-pane fields
        /// that the workers overwrite when they open a result pane.
        /// </summary>
        private JournalPlugIn _journalPlugIn;
        /// <summary>
        /// Set once in the constructor by casting GetRibbon's result. It creates custom task panes
        /// and invalidates ribbon controls so the ribbon queries their state again.
        /// </summary>
        private JournalPluginRibbon _journalPluginRibbon;
        /// <summary>
        /// Error-type list handed to ContentControlEvent for character and one-click reviews. After
        /// every REVIEW dispatch, Prejudge replaces it with the list from
        /// WordProccess.GetReviewErrorTypeList().
        /// </summary>
        public List<string> reviewErrorTypeList = new List<string>();
        /// <summary>
        /// Becomes true only in MutiDupConfirm, when the batch dialog confirms at least one
        /// document. OnClickMutiDup resets it to false before showing the dialog, so a confirmation
        /// from an earlier run does not start a new batch.
        /// </summary>
        private bool isMutiDup = false;
        /// <summary>
        /// File list from the most recent confirmed batch dialog, null until the first
        /// confirmation. It is not cleared on reset, so OnClickMutiDup also checks isMutiDup before
        /// using it.
        /// </summary>
        private List<string> docFullNames;

        /// <summary>
        /// The explicit cast throws InvalidCastException if the plugin's ribbon is not a
        /// JournalPluginRibbon, so construction fails rather than leaving a wrong ribbon type.
        /// </summary>
        public JournalReviewClass(JournalPlugIn journalPlugIn)
        {
            _journalPlugIn = journalPlugIn;
            _journalPluginRibbon = (JournalPluginRibbon)journalPlugIn.GetRibbon();
        }

        #region 字符回改

        /// <summary>
        /// Public entry for the character checks. controlId is the ribbon button id; Prejudge
        /// passes it on, and GetOption turns it into review options.
        /// </summary>
        public void OnClickReview(string controlId)
        {
            Prejudge(ClickType.REVIEW, false, controlId);
        }

        /// <summary>
        /// Character-check worker, reached only through Prejudge after the document has been saved
        /// and unprotected. It runs CharsReview with the options for controlId. If the engine asks
        /// for it, it sends an undo/redo message, then opens the result pane for that check group.
        /// Engine exceptions are mailed as UNEXPECTED and end the method, and the save interval is
        /// restored on every path.
        /// </summary>
        private void OnClickReview(Microsoft.Office.Interop.Word.Application application, Word.Document wordDocument, ContentControlEvent controlEvent, string controlId, bool isDoc, string originFile)
        {
            // Start time for the duration text that is built after the review.
            DateTime start = DateTime.Now;
            // The current AutoRecover interval is kept so the finally block can restore it.
            // Setting it to 0 turns off Word's timed saves while the review edits the document.
            int interval = _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval;
            try
            {
                // The change sits in its own try, so a failure to set the interval is only logged
                // and the review still runs.
                _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            // Unlisted ids fall to GetOption's default case, so this always gets a non-null
            // ReviewOptions.
            ReviewOptions option = GetOption(controlId);
            // Pre-set so the variable is definitely assigned for the duration and count code after
            // the try block; every failure path inside the try returns first.
            CurrentReviewInfo reviewInfo = new CurrentReviewInfo();
            try//把异常捕获了
            {
                // isDoc and originFile tell the engine whether the manuscript was a .doc. Prejudge
                // has already checked that no .docx of the same name exists beside it.
                CharsReview charsReview = new CharsReview(application, wordDocument, option, isDoc, originFile);
                reviewInfo = charsReview.Review(controlId);
                // On an unsuccessful review the method only logs and returns. The finally block
                // still restores the save interval, and no pane is opened.
                if (!reviewInfo.IsReviewSuccess)
                {
                    Logger.LogAppInfo("IsReviewSuccess=" + reviewInfo.IsReviewSuccess.ToString());
                    return;
                }
                // The message is tied to whatever document is active after the review, not to the
                // reference that was passed in.
                wordDocument = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument;
                if (reviewInfo.IsSendReviewMessage)
                {
                    // Sent only when the engine's result asks for it, keyed by the document's full
                    // path with the tag ReviewCompelete.
                    controlEvent.SendUndoRedoMessage(wordDocument.FullName, "ReviewCompelete");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the engine or the message is turned into error details and
                // mailed as UNEXPECTED with the button id. The return runs after the finally
                // block, so no pane or count follows.
                string errorDetails = DisposeException.ErrorDetails(ex);
                MessageData msg = new MessageData(MessageType.UNEXPECTED, wordDocument, errorDetails, controlId);
                MessageUtility.SendMailMethod(msg);
                return;
            }
            finally
            {
                // The restore has its own try so a failure here is logged without hiding the
                // outcome of the review.
                try
                {
                    _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = interval;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
            // 获取效验完成时间
            Logger.LogAppInfo(String.Format("{0}成功  Char -> Review Success Time: {1}", option.Title, DateTime.Now));
            // TimeSpan's Days, Hours, Minutes and Seconds are components, not totals, and zero
            // parts are left out. For example, 65.4 seconds gives Minutes 1 and Seconds 5, so the
            // text is 本次扫描用时：1分5秒. A run under one second leaves only the prefix.
            DateTime success = DateTime.Now;
            TimeSpan durTime = success - start;
            StringBuilder sb = new StringBuilder();
            sb.Append("本次扫描用时：");
            if (durTime.Days > 0)
            {
                sb.Append(String.Format("{0}天", durTime.Days));
            }
            if (durTime.Hours > 0)
            {
                sb.Append(String.Format("{0}时", durTime.Hours));
            }
            if (durTime.Minutes > 0)
            {
                sb.Append(String.Format("{0}分", durTime.Minutes));
            }
            if (durTime.Seconds > 0)
            {
                sb.Append(String.Format("{0}秒", durTime.Seconds));
            }
            // The suspicious-item count comes from the engine's CurrentReivewErrorCount for this
            // run.
            string resultCount = String.Format("共提示可疑内容{0}处", reviewInfo.CurrentReivewErrorCount);
            try
            {
                // The result pane is chosen by the option's ribbon id and custom-XML
                // namespace, so each check group shows its results in its own pane.
                _journalPlugIn._WordDicCheckPane = _journalPluginRibbon.GetCustomPane(option.ControlId, true, false, option.NameSpace);
                // Invalidating the button makes the ribbon query its state again, so the control
                // reflects the newly opened pane.
                _journalPluginRibbon.InvalidateControl(option.ControlId);
            }
            catch (Exception ex)
            {
                // A pane failure is mailed as UNEXPECTED but does not undo the review, which has
                // already finished.
                string errorDetails = DisposeException.ErrorDetails(ex);
                MessageData msg = new MessageData(MessageType.UNEXPECTED, wordDocument, errorDetails, controlId);
                MessageUtility.SendMailMethod(msg);
            }
        }

        /// <summary>
        /// Maps a ribbon id to review options. The five knowledge ids use the Error toggle and the
        /// knowledge namespace, and the four format ids use the Format toggle and the format
        /// namespace. The word-dictionary and subject-term ids, with their one-click variants, use
        /// their own toggles and namespaces. For example, Unit gives toggle name Format and title
        /// name Unit.
        /// </summary>
        private ReviewOptions GetOption(string id)
        {
            string wordDica = string.Empty;
            string subjectTermCheck = string.Empty;
            string startSchema = String.Empty;
            ReviewOptions reviewOptions = null;
            switch (id)
            {
                case "Discipline":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Error, "http://www.founder.com/knowledge", (int)Titles.Discipile);
                    break;
                case "Historytime":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Error, "http://www.founder.com/knowledge", (int)Titles.HistoryTime);
                    break;
                case "Citation":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Error, "http://www.founder.com/knowledge", (int)Titles.Citation);
                    break;
                case "Place":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Error, "http://www.founder.com/knowledge", (int)Titles.Place);
                    break;
                case "Knowledge":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Error, "http://www.founder.com/knowledge", (int)Titles.Knowledge);
                    break;
                case "Fullshaped":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Format, "http://www.founder.com/format", (int)Titles.Fullshaped);
                    break;
                case "Thousands":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Format, "http://www.founder.com/format", (int)Titles.Thousands);
                    break;
                case "Unit":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Format, "http://www.founder.com/format", (int)Titles.Unit);
                    break;
                case "Format":
                    reviewOptions = GetOption(id, (int)ToggleButtons.Format, "http://www.founder.com/format", (int)Titles.Format);
                    break;
                case "WordDicCheck":
                    reviewOptions = GetOption(id, (int)ToggleButtons.WordDic, "http://www.founder.com/wordDic", (int)Titles.WordDic);
                    break;
                case "SubjectTermCheck":
                    reviewOptions = GetOption(id, (int)ToggleButtons.SubjectTerm, "http://www.founder.com/subjectTerm", (int)Titles.SubjectTerm);
                    break;
                case "OneClick4Wordic":
                    reviewOptions = GetOption(id, (int)ToggleButtons.WordDic, "http://www.founder.com/wordDic", (int)Titles.OneClickWordDic);
                    break;
                case "OneClick4Sbject":
                    reviewOptions = GetOption(id, (int)ToggleButtons.SubjectTerm, "http://www.founder.com/subjectTerm", (int)Titles.OneClickSubjectTerm);
                    break;
                default:
                    // Any id not listed above, the empty string included, gets the Review toggle,
                    // the review namespace and the SubjectTerm title.
                    reviewOptions = GetOption(id, (int)ToggleButtons.Review, "http://www.founder.com/review", (int)Titles.SubjectTerm);
                    break;
            }
            return reviewOptions;
        }

        /// <summary>
        /// Turns the enum integers back into member names with Enum.GetName. For example,
        /// (int)Titles.Citation gives Citation. Every caller casts a defined enum member, so the
        /// names are never null here.
        /// </summary>
        private ReviewOptions GetOption(string id, int toggleType, string nameSpace, int titleType)
        {
            string toggle = Enum.GetName(typeof(ToggleButtons), toggleType);
            string title = Enum.GetName(typeof(Titles), titleType);
            return new ReviewOptions(id, toggle, nameSpace, title);
        }

        /// <summary>
        /// 清除修订标记
        /// </summary>
        public void ModifyAll(Microsoft.Office.Tools.CustomTaskPane pane)
        {
            try
            {
                // When a corrigendum pane already exists and a pane was passed in, the pane is
                // fetched again through GetCustomPane with different flags, and its button is
                // invalidated before clearing starts.
                if (_journalPlugIn._CorrigendumPane != null && pane != null)
                {
                    _journalPlugIn._CorrigendumPane = _journalPluginRibbon.GetCustomPane("CorrigendumButton", false, true);
                    _journalPluginRibbon.InvalidateControl("CorrigendumButton");
                }

                // Progress reporting and cancellation are turned on because DoWork reports each
                // stage through FormHandle and stops when that call returns false. The completed
                // handler reports errors.
                BackgroundWorker bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = true;
                bgWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                // The progress form is given the worker. Its ProgressValue is read after the modal
                // dialog closes to decide whether to show the success message.
                ProcessForm processForm = new ProcessForm(bgWorker);
                processForm.Text = "清除标记中......";
                processForm.FormTitle = "清除标记中......";
                processForm.SetButtonVisible(false);
                // The work starts before ShowDialog, so it runs in the background while the modal
                // form blocks this method until the form closes.
                bgWorker.RunWorkerAsync();
                processForm.ShowDialog();
                // Only a ProgressValue of exactly 100 shows success. DoWork reports 100 only after
                // all steps finish, so any early return gets no message.
                if (processForm.ProgressValue == 100)
                {
                    MessageBoxEx.Show("全部清除成功。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Only setup errors reach this catch; errors inside DoWork are caught in DoWork
                // itself.
                Logger.LogException(ex);
            }
        }

        //清除自定义xml内容；
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The sender is expected to be the worker. bgWorker stays null otherwise and is still
            // passed by reference to the FormHandle helpers.
            BackgroundWorker bgWorker = null;
            if (sender != null)
            {
                bgWorker = sender as BackgroundWorker;
            }

            // saveModified records that the package was saved and not cancelled, which later makes
            // the emptied trees be written back. bOpenCopy records that the manuscript is to be
            // closed and replaced by the edited temp copy.
            bool saveModified = false, bOpenCopy = false;
            int progressPercentage = 0;
            try
            {
                // This runs on the worker's thread-pool thread and works on the Word COM objects
                // of the active document from there.
                Microsoft.Office.Interop.Word.Application application = _journalPlugIn.GetApplication().CesApplication.Application;
                Document wordDocument = application.ActiveDocument;
                // Protection is lifted before any edits. The save-failure and copy-failure paths
                // below re-protect and restore the saved Word state before they return.
                WordProtect wordProtect = new WordProtect(wordDocument);
                wordProtect.UnProtect();
                // The global Word state is saved before FinalState switches off automatic
                // proofing. InitState restores it at the end, and also when saving or copying the
                // manuscript fails.
                WordState state = new WordState(application);
                state.SaveInitState(); //保存当前全局状态
                state.FinalState(); //清除标记时设置全局属性 用于关闭自动查错功能。
                // Every stage follows the same pattern: set a percentage, report it, and return at
                // once if FormHandle.ReportProgress returns false.
                progressPercentage = 5;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                try
                {
                    if (!wordDocument.Saved) //解决自定义xml部件被异常markup掉的问题，在操作前先保存文档
                    {
                        wordDocument.Save();
                    }
                }
                catch (Exception ex)
                {
                    // If the save fails, clearing is abandoned: the user is told to save first,
                    // protection is put back, and the global Word state is restored.
                    MessageBoxEx.Show("保存文档失败，请保存后继续操作。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Logger.LogException(ex);
                    wordProtect.Protect();
                    state.InitState();
                    return;
                }

                // The Open XML edits go to a copy in the temp folder, not to the file Word has
                // open. Its name is a new GUID plus the manuscript's extension, so a .docx
                // manuscript gives something like temp\{guid}.docx.
                string tempFile = Path.Combine(Common.FileManager.GetTempFolder(), Guid.NewGuid() + Path.GetExtension(wordDocument.FullName));
                string message = "", details = "";
                // tempFile is passed by reference, so later steps use whatever path CopyFile
                // leaves in it. The run stops only when the copy fails and a message is returned;
                // a failure with an empty message carries on.
                bool bReturn = FileManager.CopyFile(wordDocument.FullName, ref tempFile, ref message, ref details, false);
                if (!bReturn && !String.IsNullOrEmpty(message))
                {
                    MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    wordProtect.Protect();
                    state.InitState();
                    return;
                }
                // AutoSave on the package writes its changes back when it is closed or disposed.
                WordprocessingDocument package = null;
                try
                {
                    package = WordprocessingDocument.Open(tempFile, true, new OpenSettings() { AutoSave = true });
                }
                catch (Exception ex)
                {
                    // After one failed open, the process holding the file is looked up if the
                    // message says the file is in another process's use. The method then waits
                    // three seconds and retries once. A second failure propagates to the outer
                    // catch, where it is only logged.
                    Logger.LogAppInfo("打开稿件失败！");
                    if (ex.Message.Contains("另一个进程") || ex.Message.Contains("由另一进程使用") || ex.Message.Contains("is being used by another process"))
                    {
                        Utility.GetOccupyProInfo(tempFile, true);
                    }
                    System.Threading.Thread.Sleep(3000);
                    package = WordprocessingDocument.Open(tempFile, true, new OpenSettings() { AutoSave = true });
                }

                // The format namespace is the first of several handled the same way. The
                // document's custom XML tree for the namespace is loaded, its content controls are
                // deleted from the package, and the tree is emptied with RemoveAll. Its owner
                // document is serialized again at the write-back step, so the emptied tree is what
                // gets saved.
                XmlNode formatTree = Utility.LoadDocCustomTree(wordDocument, "http://www.founder.com/format");
                bool bdel = ReviewCommonLogic.DeleteReviewContentControl(package, formatTree, "http://www.founder.com/format");
                formatTree.RemoveAll();
                progressPercentage = 10;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                // Same load, delete and empty sequence for the knowledge namespace, followed by
                // the 25 percent report.
                XmlNode knowledgeTree = Utility.LoadDocCustomTree(wordDocument, "http://www.founder.com/knowledge");
                bdel = ReviewCommonLogic.DeleteReviewContentControl(package, knowledgeTree, "http://www.founder.com/knowledge");
                knowledgeTree.RemoveAll();
                progressPercentage = 25;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                // The review tree is not emptied yet, because DeleteDuplicateDate still reads it
                // after the wordDic and subjectTerm controls are removed.
                XmlNode reviewTree = Utility.LoadDocCustomTree(wordDocument, "http://www.founder.com/review");
                bdel = ReviewCommonLogic.DeleteReviewContentControl(package, reviewTree, "http://www.founder.com/review");
                progressPercentage = 65;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                // This deletes the remaining knowledge content controls, and those of the word and
                // subject-term checks, in both the Word document and the package.
                ReviewCommonLogic.AllContentControlDelete(wordDocument, package, "http://www.founder.com/knowledge");
                // Each call removes every content control of its namespace from both the live Word
                // document and the temp package.
                ReviewCommonLogic.AllContentControlDelete(wordDocument, package, "http://www.founder.com/wordDic");
                ReviewCommonLogic.AllContentControlDelete(wordDocument, package, "http://www.founder.com/subjectTerm");
                progressPercentage = 75;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                // Its boolean result joins bdel and saveModified in deciding whether the package
                // changes are kept. The review tree is emptied only after this call has used it.
                bool bDuplicateDel = ReviewCommonLogic.DeleteDuplicateDate(package, reviewTree);
                reviewTree.RemoveAll();
                // The style data uses StringDefinition.StyleNameSpace instead of a literal
                // namespace, but otherwise follows the same load, delete and empty steps.
                XmlNode styleTree = Common.Utility.LoadDocCustomTree(wordDocument, StringDefinition.StyleNameSpace);
                ReviewCommonLogic.DeleteStyleData(package, styleTree);
                styleTree.RemoveAll();
                progressPercentage = 95;
                if (!FormHandle.ReportProgress(ref bgWorker, progressPercentage))
                    return;
                // Set before the main part is saved and the package flushed, then cleared again if
                // the worker was cancelled in the meantime.
                saveModified = true;
                package.MainDocumentPart.Document.Save();
                package.Package.Flush();
                if (FormHandle.WordkerCancelled(ref bgWorker))
                    saveModified = false;
                // The package is closed and disposed on every branch, so the temp file is released
                // before it is copied back or deleted. Only the not-cancelled branch sets
                // bOpenCopy, nulls the package and turns screen updating back on.
                if (saveModified || bdel || bDuplicateDel)
                {
                    if (!FormHandle.WordkerCancelled(ref bgWorker))
                    {
                        bOpenCopy = true;
                        package.Close();
                        package.Dispose();
                        package = null;
                        //关闭拷贝文件，让其他内容生效
                        application.ScreenUpdating = true;
                    }
                    else
                    {
                        package.Close();
                        package.Dispose();
                    }
                }
                else
                {
                    package.Close();
                    package.Dispose();
                }
                // The manuscript is closed without passing arguments and the edited temp copy is
                // copied over its path. It is then reopened with conversion prompts off,
                // read-write and visible. The reopened document becomes wordDocument for the
                // custom XML write-back.
                if (bOpenCopy)
                {
                    try
                    {
                        //关闭并重新打开被修改过的稿件；
                        object nul = Missing.Value;
                        string curDocName = wordDocument.FullName;
                        wordDocument.Close(ref nul, ref nul, ref nul);
                        wordDocument = null;
                        message = "";
                        details = "";
                        bReturn = FileManager.CopyFile(tempFile, ref curDocName, ref message, ref details, false);
                        // If copying back fails with a message, the user sees it and the method
                        // returns after the manuscript has already been closed.
                        if (!bReturn && !String.IsNullOrEmpty(message))
                        {
                            MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                        object confirmConversions = false;
                        object readOnly = false;
                        object visible = true;
                        object wrapFileName = curDocName;
                        object fileType = nul;
                        wordDocument = _journalPlugIn.GetApplication().CesApplication.Application.Documents.Open(ref wrapFileName, ref confirmConversions,
                            ref readOnly, ref nul, ref fileType, ref nul, ref nul, ref nul, ref nul, ref nul, ref nul, ref visible, ref nul, ref nul, ref nul, ref nul);
                    }
                    catch (Exception ex)
                    {
                        // Errors while closing, copying or reopening are only logged, and the
                        // method continues to temp-file cleanup.
                        Logger.LogException(ex);
                    }
                }
                // The temp copy is removed whether or not it was copied back.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile); //删除临时文件
                }

                // Only after a saved, uncancelled package are the emptied format, knowledge,
                // review and style trees written back. Then the ReviewRoot parts of the
                // review-related namespaces and the doc namespace's outlineLevels part are
                // deleted, and the document is saved.
                if (saveModified)
                {
                    Common.Utility.SaveReviewTreeToDocx(wordDocument, formatTree.OwnerDocument.OuterXml, "http://www.founder.com/format");
                    Common.Utility.SaveReviewTreeToDocx(wordDocument, knowledgeTree.OwnerDocument.OuterXml, "http://www.founder.com/knowledge");
                    Common.Utility.SaveReviewTreeToDocx(wordDocument, reviewTree.OwnerDocument.OuterXml, "http://www.founder.com/review");
                    Common.Utility.SaveReviewTreeToDocx(wordDocument, styleTree.OwnerDocument.OuterXml, StringDefinition.StyleNameSpace);
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/review", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/format", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/knowledge", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/wordDic", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/subjectTerm", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/operation", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, StringDefinition.StyleNameSpace, "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/doc", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/doc", "outlineLevels");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/historytime", "ReviewRoot");
                    Common.Utility.DeleteCustomXMLPart(wordDocument, "http://www.founder.com/discipline", "ReviewRoot");
                    wordDocument.Save();
                }

                // 100 is the value ModifyAll checks in the progress form to show the success
                // message.
                FormHandle.ReportProgress(ref bgWorker, 100);
                // The protection helper is pointed at the current active document, because the one
                // it was created with may have been closed and reopened above.
                wordProtect.SetDocument(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument); //  文档发生更改。
                wordProtect.Protect();//设置文档保护状态；
                // Restores the global Word state saved before FinalState, so proofing settings go
                // back to what the user had.
                state.InitState();
            }
            catch (Exception ex)
            {
                // Because this catch handles exceptions from the whole body, the completed handler
                // sees e.Error only for exceptions that escape it.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Reports a worker failure by logging it and mailing it as EXCEPTION, labelled 清除标记,
        /// against whichever document is active when the worker completes.
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(Object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Logger.LogException(e.Error);
                string errorDetails = DisposeException.ErrorDetails(e.Error);
                MessageData msg = new MessageData(MessageType.EXCEPTION, _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument, errorDetails, "清除标记", "");
                MessageUtility.SendMailMethod(msg);
            }
        }

        #endregion

        #region 格式体例化

        // 格式审校
        public void OnClickStyle(string controlId, bool refresh = false)
        {
            // Public entry for the style checks. refresh changes only how the result pane is shown
            // after a successful review.
            Prejudge(ClickType.STYLE, refresh, controlId);
        }

        /// <summary>
        /// Style-check worker reached through Prejudge. It runs StyleReview, sends a ReviewUndo
        /// message for the now-active document, and counts the suspicious items from the result
        /// XML. It then opens the task pane that matches controlId. Exceptions are mailed under
        /// 文章逻辑检查, and the save interval is restored in finally.
        /// </summary>
        private void OnClickStyle(Microsoft.Office.Interop.Word.Document wordDocument, bool isDoc, string originFile, string controlId, bool refresh = false)
        {
            //审校时间的打印
            DateTime start = DateTime.Now;
            int interval = _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval;
            try
            {
                _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            try
            {
                ContentControlEvent controlEvent = new ContentControlEvent();
                // The engine is given the live Word application plus isDoc and originFile, so it
                // works on the manuscript Prejudge validated.
                StyleReview style = new StyleReview(_journalPlugIn.GetApplication().CesApplication.Application, wordDocument, isDoc, originFile);
                StyleResult result = style.Review(controlId);
                // An unsuccessful style result, such as an unsupported format, ends the method
                // quietly; the finally block still restores the save interval.
                if (!result.styleSuccessed) return;//增加了对不支持格式的判断
                wordDocument = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument;
                // ReviewUndo marks the document so the review's changes can be undone as a unit.
                controlEvent.SendUndoRedoMessage(wordDocument.FullName, "ReviewUndo");
                Logger.LogAppInfo(String.Format("体例化成功  Style -> Review Success Time: {0}", DateTime.Now));
                DateTime success = DateTime.Now;
                TimeSpan durTime = success - start;
                // Same duration text as the character worker: zero components are skipped, so 2 h
                // 0 min 7 s reads 2时7秒.
                StringBuilder sb = new StringBuilder();
                sb.Append("本次扫描用时：");
                if (durTime.Days > 0)
                {
                    sb.Append(String.Format("{0}天", durTime.Days));
                }
                if (durTime.Hours > 0)
                {
                    sb.Append(String.Format("{0}时", durTime.Hours));
                }
                if (durTime.Minutes > 0)
                {
                    sb.Append(String.Format("{0}分", durTime.Minutes));
                }
                if (durTime.Seconds > 0)
                {
                    sb.Append(String.Format("{0}秒", durTime.Seconds));
                }
                // The count is the result XML's error nodes, plus the journal XML items when the
                // user type is journal. For example, 6 style errors plus 4 journal items gives
                // 可疑内容10处.
                int errorNum = GetStyleData(wordDocument, result);
                if (FileSetting.GetUserType().Equals("journal"))
                {
                    errorNum += GetJournalXmlDataCount(result.journalXmlName);
                }
                string resultCount = String.Format("可疑内容{0}处", errorNum.ToString());
                Logger.LogAppInfo(resultCount);
                // With refresh, Activation is set to true before the pane is opened. After the
                // else-if chain, the last five ids are tested as separate ifs; the ids are
                // distinct, so at most one pane is opened. Ids not listed open no pane.
                if (refresh)
                {
                    _journalPlugIn.GetApplication().CesApplication.Activation = true;
                    if (controlId.Equals("ReferenceCheck"))
                    {
                        _journalPlugIn._ReferenceCheckPane = _journalPluginRibbon.GetCustomPane("ReferenceCheck");
                        _journalPluginRibbon.InvalidateControl("ReferenceCheck");
                    }
                    else if (controlId.Equals("ReferenceFormat"))
                    {
                        _journalPlugIn._ReferenceFormatPane = _journalPluginRibbon.GetCustomPane("ReferenceFormat");
                        _journalPluginRibbon.InvalidateControl("ReferenceFormat");
                    }
                    else if (controlId.Equals("ReferenceSeq"))
                    {
                        _journalPlugIn._ReferenceSeqPane = _journalPluginRibbon.GetCustomPane("ReferenceSeq");
                        _journalPluginRibbon.InvalidateControl("ReferenceSeq");
                    }
                    else if (controlId.Equals("ReferenceRef"))
                    {
                        _journalPlugIn._ReferenceRefPane = _journalPluginRibbon.GetCustomPane("ReferenceRef");
                        _journalPluginRibbon.InvalidateControl("ReferenceRef");
                    }
                    else if (controlId.Equals("ReferenceDup"))
                    {
                        _journalPlugIn._ReferenceDupPane = _journalPluginRibbon.GetCustomPane("ReferenceDup");
                        _journalPluginRibbon.InvalidateControl("ReferenceDup");
                    }
                    else if (controlId.Equals("RefCheck"))
                    {
                        _journalPlugIn._RefCheckPane = _journalPluginRibbon.GetCustomPane("RefCheck");
                        _journalPluginRibbon.InvalidateControl("RefCheck");
                    }
                    else if (controlId.Equals("OneClickCheck"))
                    {
                        _journalPlugIn._OneClickCheckPane = _journalPluginRibbon.GetCustomPane("OneClickCheck");
                        _journalPluginRibbon.InvalidateControl("OneClickCheck");
                    }
                    else if (controlId.Equals("ImageCheck"))//图表检查
                    {
                        _journalPlugIn._ImageCheckPane = _journalPluginRibbon.GetCustomPane("ImageCheck");
                        _journalPluginRibbon.InvalidateControl("ImageCheck");
                    }
                    if (controlId.Equals("OutLineCheck"))
                    {
                        _journalPlugIn._OutlineCheckPane = _journalPluginRibbon.GetCustomPane("OutLineCheck");
                        _journalPluginRibbon.InvalidateControl("OutLineCheck");
                    }

                    if (controlId.Equals("WordDicCheck"))
                    {
                        _journalPlugIn._WordDicCheckPane = _journalPluginRibbon.GetCustomPane("WordDicCheck");
                        _journalPluginRibbon.InvalidateControl("WordDicCheck");
                    }
                    if (controlId.Equals("MetaCheck"))
                    {
                        _journalPlugIn._MetaCheckPane = _journalPluginRibbon.GetCustomPane("MetaCheck");
                        _journalPluginRibbon.InvalidateControl("MetaCheck");
                    }
                    if (controlId.Equals("PageElementCheck"))
                    {
                        _journalPlugIn._PageElementCheckPane = _journalPluginRibbon.GetCustomPane("PageElementCheck");
                        _journalPluginRibbon.InvalidateControl("PageElementCheck");
                    }
                    if (controlId.Equals("SubjectTermCheck"))
                    {
                        _journalPlugIn._SubjectTermCheckPane = _journalPluginRibbon.GetCustomPane("SubjectTermCheck");
                        _journalPluginRibbon.InvalidateControl("SubjectTermCheck");
                    }

                }
                else
                {
                    // Without refresh, the same id-to-pane mapping is applied as a single else-if
                    // chain, and Activation is left unchanged.
                    if (controlId.Equals("ReferenceCheck"))
                    {
                        _journalPlugIn._ReferenceCheckPane = _journalPluginRibbon.GetCustomPane("ReferenceCheck");
                        _journalPluginRibbon.InvalidateControl("ReferenceCheck");
                    }
                    else if (controlId.Equals("ReferenceFormat"))
                    {
                        _journalPlugIn._ReferenceFormatPane = _journalPluginRibbon.GetCustomPane("ReferenceFormat");
                        _journalPluginRibbon.InvalidateControl("ReferenceFormat");
                    }
                    else if (controlId.Equals("ReferenceSeq"))
                    {
                        _journalPlugIn._ReferenceSeqPane = _journalPluginRibbon.GetCustomPane("ReferenceSeq");
                        _journalPluginRibbon.InvalidateControl("ReferenceSeq");
                    }
                    else if (controlId.Equals("ReferenceRef"))
                    {
                        _journalPlugIn._ReferenceRefPane = _journalPluginRibbon.GetCustomPane("ReferenceRef");
                        _journalPluginRibbon.InvalidateControl("ReferenceRef");
                    }
                    else if (controlId.Equals("ReferenceDup"))
                    {
                        _journalPlugIn._ReferenceDupPane = _journalPluginRibbon.GetCustomPane("ReferenceDup");
                        _journalPluginRibbon.InvalidateControl("ReferenceDup");
                    }
                    else if (controlId.Equals("RefCheck"))
                    {
                        _journalPlugIn._RefCheckPane = _journalPluginRibbon.GetCustomPane("RefCheck");
                        _journalPluginRibbon.InvalidateControl("RefCheck");
                    }
                    else if (controlId.Equals("OneClickCheck"))
                    {
                        _journalPlugIn._OneClickCheckPane = _journalPluginRibbon.GetCustomPane("OneClickCheck");
                        _journalPluginRibbon.InvalidateControl("OneClickCheck");
                    }
                    else if (controlId.Equals("ImageCheck"))
                    {
                        _journalPlugIn._ImageCheckPane = _journalPluginRibbon.GetCustomPane("ImageCheck");
                        _journalPluginRibbon.InvalidateControl("ImageCheck");
                    }
                    else if (controlId.Equals("OutLineCheck"))
                    {
                        _journalPlugIn._OutlineCheckPane = _journalPluginRibbon.GetCustomPane("OutLineCheck");
                        _journalPluginRibbon.InvalidateControl("OutLineCheck");
                    }
                    else if (controlId.Equals("WordDicCheck"))
                    {
                        _journalPlugIn._WordDicCheckPane = _journalPluginRibbon.GetCustomPane("WordDicCheck");
                        _journalPluginRibbon.InvalidateControl("WordDicCheck");
                    }
                    else if (controlId.Equals("MetaCheck"))
                    {
                        _journalPlugIn._MetaCheckPane = _journalPluginRibbon.GetCustomPane("MetaCheck");
                        _journalPluginRibbon.InvalidateControl("MetaCheck");
                    }
                    else if (controlId.Equals("PageElementCheck"))
                    {
                        _journalPlugIn._PageElementCheckPane = _journalPluginRibbon.GetCustomPane("PageElementCheck");
                        _journalPluginRibbon.InvalidateControl("PageElementCheck");
                    }
                    else if (controlId.Equals("SubjectTermCheck"))
                    {
                        _journalPlugIn._SubjectTermCheckPane = _journalPluginRibbon.GetCustomPane("SubjectTermCheck");
                        _journalPluginRibbon.InvalidateControl("SubjectTermCheck");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are mailed with the fixed label 文章逻辑检查 rather than the button id.
                string errorDetails = DisposeException.ErrorDetails(ex);
                MessageData msg = new MessageData(MessageType.UNEXPECTED, wordDocument, errorDetails, "文章逻辑检查");
                MessageUtility.SendMailMethod(msg);
            }
            finally
            {
                try
                {
                    _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = interval;

                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }


        /// <summary>
        /// 获取错误结果
        /// </summary>
        /// <param name="result">映射查询结果</param>
        private int GetStyleData(Word.Document wordDocument, StyleResult result)
        {
            // Counts suspicious items as all child nodes of the result root minus those not
            // treated as errors. For example, take 10 children: 2 Outline nodes with empty
            // inspectType, 1 Review with 正确, and 1 outlineLevels node give total 4, so 6 remain.
            // For a journal user, 1 Reflost node in bookResultRemoved lowers that to 5.
            bool isJournal = FileSetting.GetUserType() == "journal";
            // The setting is compared case-insensitively to true. When set, FilterContent rewrites
            // the result file before it is loaded below, so the removed Reflost nodes are not
            // counted.
            string isShielding = FileSetting.GetSetting("ReviewProperty", StringDefinition.ShieldingFunction);
            if (!string.IsNullOrEmpty(isShielding) && isShielding.ToLower().Equals("true"))
            {
                FilterContent(result.xmlName);
            }
            Logger.LogAppInfo(string.Format("xml:{0}", result.xmlName));
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(result.xmlName);
            XmlNode xmlNode = xmlDoc.DocumentElement;
            int total = 0;
            int impossibleTotal = 0;
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                string type = node.LocalName;
                // Attribute lookups return null when the attribute is absent. The Outline and
                // Review branches read inspectType's Value directly, so those nodes are expected
                // to carry it; only contextType is null-checked.
                XmlAttribute inspectTypeAttribute = node.Attributes["inspectType"];
                XmlAttribute contextTypeAttribute = node.Attributes["contextType"];

                if (type.Equals("Outline"))
                {
                    if (string.IsNullOrEmpty(inspectTypeAttribute.Value))
                    {
                        total++;
                    }
                }
                else if (type.Equals("Review"))
                {
                    // 不正确 contains 正确 as a substring, so both tests are needed to match only
                    // values marked correct.
                    if (inspectTypeAttribute.Value.Contains("正确") && !inspectTypeAttribute.Value.Contains("不正确"))
                    {
                        total++;
                    }
                    else if (isJournal && JournalData.bookResultRemoved.Contains(inspectTypeAttribute.Value))
                    {
                        impossibleTotal++;
                    }
                }
                else if (type.Equals("Reflost"))
                {
                    // For journal users, one Reflost node can add up to 2 to impossibleTotal: once
                    // if its inspectType is in bookResultRemoved, and once more if its contextType
                    // is Reference.
                    if (isJournal )
                    {
                        if (JournalData.bookResultRemoved.Contains(inspectTypeAttribute.Value))
                        {
                            impossibleTotal++;
                        }
                        if (contextTypeAttribute != null && contextTypeAttribute.Value == "Reference")
                        {
                            impossibleTotal++;
                        }
                    }
                }
                else if (type.Equals("outlineLevels"))
                {
                    // Every outlineLevels node is subtracted, whatever its attributes.
                    total += 1;//添加注释描述的次级标题的个数；

                }
            }
            if (!isJournal)
            {
                // ChildNodes.Count includes every child node of the root, not only the node types
                // tested above.
                return xmlNode.ChildNodes.Count - total;
            }
            else
            {


                return (xmlNode.ChildNodes.Count - total - impossibleTotal);
            }
        }

        /// <summary>
        /// Counts every item element at any depth in the journal XML, then subtracts reference
        /// items whose errorCode is not in JournalRefResultV1. For example, 5 items with one
        /// reference item whose code is missing from that list give 4.
        /// </summary>
        private int GetJournalXmlDataCount(string journalXmlPath)
        {
            int count = 0;
            int userRemovedCount = 0;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(journalXmlPath);
            XmlNode xmlNode = xmlDoc.DocumentElement;
            XmlNodeList xmlnodes = xmlNode.SelectNodes(".//item");
            foreach (XmlNode xn in xmlnodes)
            {
                if (xn.Attributes["name"] != null && xn.Attributes["name"].Value != null && xn.Attributes["name"].Value == "reference"
                                && xn.Attributes["errorCode"] != null && xn.Attributes["errorCode"].Value != null &&
                                !JournalData.JournalRefResultV1.Contains(xn.Attributes["errorCode"].Value))
                {
                    userRemovedCount = userRemovedCount + 1;
                }
            }
            count = xmlnodes.Count - userRemovedCount;
            return count;
        }


        /// <summary>
        /// 过滤屏蔽功能内容，只保留参考文献功能的结果展示。
        /// </summary>
        /// <param name="xmlFile">输出文件</param>
        private void FilterContent(string xmlFile)
        {
            // Removes every Reflost element that has an inspectType attribute and saves the XML
            // back over the same file, so later readers of that path see the filtered result.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlFile);
            XmlNode xmlDocElement = xmlDoc.DocumentElement;
            string prefix = "r"; // xmlns:r   命名空间
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDocElement.OwnerDocument.NameTable);
            nsManager.AddNamespace(prefix, StringDefinition.SerialCheckNameSpace);
            XmlNodeList xmlNodeList = xmlDocElement.SelectNodes(String.Format(".//{0}:{1}[@{2}]", prefix, "Reflost", "inspectType"), nsManager);
            // Reflost nodes are first looked for in SerialCheckNameSpace under prefix r. Only when
            // none are found are unqualified Reflost names searched instead.
            if (xmlNodeList.Count == 0)   //如果在SerialCheckNameSpace下没有找到，则再找一下根Schema的错误项；
            {
                xmlNodeList = xmlDoc.SelectNodes(String.Format(".//{0}[@{1}]", "Reflost", "inspectType"));
            }
            // Count is read once up front, then each matched node is detached from its own parent.
            for (int i = 0, count = xmlNodeList.Count; i < count; i++)
            {
                xmlNodeList[i].ParentNode.RemoveChild(xmlNodeList[i]);
            }
            xmlDoc.Save(xmlFile);
        }

        #endregion

        #region 上下文查重

        /// <summary>
        /// Public entry for the context duplicate check. It passes no button id, so the DUPCHECK
        /// path does not use one.
        /// </summary>
        public void OnClickDup()
        {
            Prejudge(ClickType.DUPCHECK, false, "");
        }

        /// <summary>
        /// Duplicate-check worker reached through Prejudge. It runs DuplicateReview, sends
        /// ReviewUndo for the now-active document, and shows a MultFunction summary dialog with the
        /// duration, count and differences. Choosing OK in the dialog opens the DupCheck pane;
        /// errors are mailed under 上下文查重.
        /// </summary>
        private void OnClickDup(Microsoft.Office.Interop.Word.Document wordDocument, bool isDoc, string originFile)
        {
            //审校时间的打印
            DateTime start = DateTime.Now;
            int interval = _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval;
            try
            {
                _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            try
            {
                DupReview result = new DupReview();
                ContentControlEvent controlEvent = new ContentControlEvent();
                DuplicateReview dup = new DuplicateReview(_journalPlugIn.GetApplication().CesApplication.Application, wordDocument, isDoc, originFile);
                result = dup.Review();
                // An unsuccessful review, such as an unsupported format, ends the method; finally
                // still restores the save interval.
                if (!result.ReviewSuccessed) return;//增加了对不支持格式的判断
                wordDocument = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument;
                controlEvent.SendUndoRedoMessage(wordDocument.FullName, "ReviewUndo");//激发允许撤销
                Logger.LogAppInfo(String.Format("上下文查重成功 Dup -> Review Success Time: {0}", DateTime.Now));
                DateTime success = DateTime.Now;
                TimeSpan durTime = success - start;
                StringBuilder sb = new StringBuilder();
                sb.Append("本次扫描用时：");
                if (durTime.Days > 0)
                {
                    sb.Append(String.Format("{0}天", durTime.Days));
                }
                if (durTime.Hours > 0)
                {
                    sb.Append(String.Format("{0}时", durTime.Hours));
                }
                if (durTime.Minutes > 0)
                {
                    sb.Append(String.Format("{0}分", durTime.Minutes));
                }
                if (durTime.Seconds > 0)
                {
                    sb.Append(String.Format("{0}秒", durTime.Seconds));
                }

                // The count text uses DupNum. When it is 0, the dialog's report button is hidden.
                string resultCount = String.Format("可疑内容{0}处", result.DupNum);
                bool isVisible = true;

                string buttonTip = "查看报告";

                if (result.DupNum == 0)
                {
                    isVisible = false;
                }
                MultFunction multFunction = new MultFunction();
                multFunction.SetReivewInfo(sb.ToString(), resultCount, "上下文查重", buttonTip, isVisible, result.Difference);
                DialogResult dialogResult = multFunction.ShowDialog();
                // The pane opens only when the dialog returns OK. Pane errors are mailed on their
                // own so the finished review is not affected.
                if (dialogResult == DialogResult.OK)
                {
                    try
                    {
                        _journalPlugIn._DupCheckPane = _journalPluginRibbon.GetCustomPane("DupCheck");
                        _journalPluginRibbon.InvalidateControl("DupCheck");
                    }
                    catch (Exception ex)
                    {
                        string errorDetails = DisposeException.ErrorDetails(ex);
                        MessageData msg = new MessageData(MessageType.UNEXPECTED, wordDocument, errorDetails, "上下文查重");
                        MessageUtility.SendMailMethod(msg);
                    }
                }
            }
            catch (Exception ex)
            {
                string errorDetails = DisposeException.ErrorDetails(ex);
                MessageData msg = new MessageData(MessageType.UNEXPECTED, wordDocument, errorDetails, "上下文查重");
                MessageUtility.SendMailMethod(msg);
            }
            finally
            {
                try
                {
                    _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = interval;

                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
        }

        #endregion

        #region 一键审校
        /// <summary>
        /// Public entry for the one-click review that chains the style, word-dictionary and
        /// subject-term checks.
        /// </summary>
        public void OnClickMultFunction(string controlId) //一键审校；
        {
            Prejudge(ClickType.MULTFUNCTION, false, controlId);
        }

        /// <summary>
        /// Runs style, then word-dictionary, then subject-term checks in that order. Each failing
        /// stage whose result has IsContinueReview false ends the whole run; one with it true adds
        /// its name to sberror and the run goes on. The method has no catch, so engine exceptions
        /// go to Prejudge's handler after the finally block restores the save interval.
        /// </summary>
        private void StartClickMultFunction(Microsoft.Office.Interop.Word.Application application, bool isDoc, string originFile, string controlid = "") //检测函数；
        {
            DateTime start = DateTime.Now;
            int interval = _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval;
            try
            {
                _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            try
            {
                ContentControlEvent controlEvent = new ContentControlEvent(reviewErrorTypeList);
                Microsoft.Office.Interop.Word.Document wordDocument = application.ActiveDocument;//原文稿进入一键审校前的对象；
                Logger.LogAppInfo("一键审校开始！");
                string[] tabMenus = { "体例检查", "字符检查", "学术名词" };
                string userType = FileSetting.GetUserType();
                // NoticList holds all three tab names, so each Contains test below is true and
                // every stage runs.
                List<string> NoticList = new List<string> { "体例检查", "字符检查", "学术名词" };//用户可见的一键审校项目
                StringBuilder sb = new StringBuilder(); sb.Append("可疑内容包括：");
                StringBuilder sberror = new StringBuilder(); sberror.Append("审校失败项：");
                StyleResult styleResult = new StyleResult();

                //*********1、格式体例化一键审校开始****************************************************************************************************
                if (NoticList.Contains(tabMenus[0]))//一键审校包括体例检查；
                {
                    // The one-click constructor flag and controlid are passed to StyleReview. The
                    // style stage uses the document captured at the start of the method.
                    StyleReview style = new StyleReview(application, wordDocument, isDoc, originFile, true, controlid);
                    styleResult = style.Review(controlid);//体例检查
                    if (!styleResult.styleSuccessed && !styleResult.IsContinueReview) { Logger.LogAppInfo("一键审校：逻辑检查失败！"); return; }
                    else if (!styleResult.styleSuccessed)//体例审校结束；
                    {
                        sberror.Append(String.Format("{0}、", tabMenus[0]));
                    }
                    else//审校成功；
                    {
                        Logger.LogAppInfo(String.Format("体例化成功  Style -> Review Success Time: {0}", DateTime.Now));
                        // ActiveWord only logs whether the original manuscript is still open after
                        // this stage.
                        ActiveWord(application, originFile);
                    }
                }
                //*********2、字词符号一键审校开始****************************************************************************************************
                CurrentReviewInfo wordDicInfo = new CurrentReviewInfo();
                if (NoticList.Contains(tabMenus[1]))//一键审校包括字词符号；
                {
                    string controlWordDicId = "OneClick4Wordic";
                    // OneClick4Wordic maps to the WordDic toggle, the wordDic namespace and the
                    // OneClickWordDic title in GetOption.
                    ReviewOptions oneClickWordDic = GetOption(controlWordDicId);
                    // Each character stage takes application.ActiveDocument afresh instead of the
                    // document captured at the start.
                    CharsReview charsReviewWordDic = new CharsReview(application, application.ActiveDocument, oneClickWordDic, isDoc, originFile, true);
                    wordDicInfo = charsReviewWordDic.Review(controlWordDicId);
                    if (!wordDicInfo.IsReviewSuccess && !wordDicInfo.IsContinueReview) { Logger.LogAppInfo("一键审校：字符检查失败！"); return; }
                    else if (!wordDicInfo.IsReviewSuccess) { sberror.Append("字词符号检查、"); }
                    else 
                    {
                        Logger.LogAppInfo(String.Format("{0}成功  Char -> Review Success Time: {1}", oneClickWordDic.Title, DateTime.Now));
                    
                        ActiveWord(application, originFile);
                    }
                }
                //*********3、学术名词一键审校开始****************************************************************************************************
                CurrentReviewInfo subjectTermInfo = new CurrentReviewInfo();
                if (NoticList.Contains(tabMenus[2]))//一键审校包括学术名词；
                {
                    string controlSubjectTermId = "OneClick4Sbject";
                    // OneClick4Sbject maps to the SubjectTerm toggle, the subjectTerm namespace
                    // and the OneClickSubjectTerm title.
                    ReviewOptions oneClickSubjectTerm = GetOption(controlSubjectTermId);
                    CharsReview charsReviewSubType = new CharsReview(application, application.ActiveDocument, oneClickSubjectTerm, isDoc, originFile, true);
                    subjectTermInfo = charsReviewSubType.Review(controlSubjectTermId);
                    if (!subjectTermInfo.IsReviewSuccess && !subjectTermInfo.IsContinueReview) { Logger.LogAppInfo("一键审校：学术名词检查失败！"); return; }
                    else if (!subjectTermInfo.IsReviewSuccess) { sberror.Append("学术名词检查、"); }
                    else 
                    {
                        Logger.LogAppInfo(String.Format("{0}成功  Char -> Review Success Time: {1}", oneClickSubjectTerm.Title, DateTime.Now));
                        ActiveWord(application, originFile);

                    }
                }
                //*********3、学术名词一键审校结束****************************************************************************************************
                Logger.LogAppInfo("一键审校结束！");

                //*** 计算一键审校审校时间
                DateTime success = DateTime.Now;
                TimeSpan durTime = success - start;
                StringBuilder sbdur = new StringBuilder();
                sbdur.Append("本次一键审校用时：");
                if (durTime.Days > 0)
                {
                    sbdur.Append(String.Format("{0}天", durTime.Days));
                }
                if (durTime.Hours > 0)
                {
                    sbdur.Append(String.Format("{0}时", durTime.Hours));
                }
                if (durTime.Minutes > 0)
                {
                    sbdur.Append(String.Format("{0}分", durTime.Minutes));
                }
                if (durTime.Seconds > 0)
                {
                    sbdur.Append(String.Format("{0}秒", durTime.Seconds));
                }
                string VisibleButton = "";
                // The pane opens if the style stage succeeded, or if either character stage
                // succeeded with a non-zero count. For example, style failed but allowed to
                // continue, plus a word-dictionary stage with 3 items, opens OneClickCheck. When
                // nothing qualifies, VisibleButton stays empty for the invalidate call.
                if ((wordDicInfo.IsReviewSuccess && wordDicInfo.CurrentReivewErrorCount != 0) || (styleResult.styleSuccessed) || (subjectTermInfo.IsReviewSuccess && subjectTermInfo.CurrentReivewErrorCount != 0))
                {
                    VisibleButton = "OneClickCheck";
                    _journalPlugIn._OneClickCheckPane = _journalPluginRibbon.GetCustomPane(VisibleButton);
                }
                _journalPluginRibbon.InvalidateControl(VisibleButton);

            }
            finally
            {
                //*** 最后还原到原始状态
                try
                {
                    _journalPlugIn.GetApplication().CesApplication.Application.Options.SaveInterval = interval;

                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }

        }

        #endregion

        #region 批量查重
        /// <summary>
        /// 对中文期刊文章进行查重
        /// </summary>
        public void OnClickMutiDup()
        {
            // Cleared before the dialog, so only a confirmation made during this dialog starts a
            // batch.
            isMutiDup = false;
            // The folder of the active document is handed to the batch dialog as its starting
            // folder.
            string forder = Path.GetDirectoryName(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument.FullName);
            try
            {
                Logger.LogAppInfo(String.Format("批量查重开始"));
                MutiDup mutiDup = new MutiDup(forder);
                // ConfirmEvent is static, and this handler is added on every call. While the modal
                // dialog is open, MutiDupConfirm sets isMutiDup and docFullNames.
                MutiDup.ConfirmEvent += new MutiDup.ConfirmEventHandler(MutiDupConfirm);
                mutiDup.ShowDialog();
                // Timing starts after the dialog closes, so the reported duration covers only the
                // batch review.
                DateTime start = DateTime.Now;
                if (isMutiDup && docFullNames != null)
                {
                    //开始批量查重
                    DupReview result = new DupReview();
                    MutiDuplicateReview dup = new MutiDuplicateReview(docFullNames);
                    result = dup.Review();
                    // An unsuccessful batch review ends the method without a result window.
                    if (!result.ReviewSuccessed)
                    {
                        return;
                    }
                    Logger.LogAppInfo("MutiDup -> Review Success!");
                    DateTime success = DateTime.Now;
                    TimeSpan durTime = success - start;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("本次批量查重用时：");
                    if (durTime.Days > 0)
                    {
                        sb.Append(String.Format("{0}天", durTime.Days));
                    }
                    if (durTime.Hours > 0)
                    {
                        sb.Append(String.Format("{0}时", durTime.Hours));
                    }
                    if (durTime.Minutes > 0)
                    {
                        sb.Append(String.Format("{0}分", durTime.Minutes));
                    }
                    if (durTime.Seconds > 0)
                    {
                        sb.Append(String.Format("{0}秒", durTime.Seconds));
                    }

                    // The result window gets the engine's export, input and JSON result paths, the
                    // list of documents, and the duration text. Count is set to 0.
                    BatchDupInfo batchDupInfo = new BatchDupInfo()
                    {
                        ExportTempPath = dup._originTxtFile,
                        InputPath = dup._txtCopyFile,
                        JsonPath = dup._jsonResultFile,
                        TxtName = dup._docFullNames.ToArray(),
                        Count = 0,
                        Time = sb.ToString()
                    };
                    BatchDupCheck batchDupCheck = new BatchDupCheck(batchDupInfo);
                    // Shown modelessly, so this method returns while the result window stays open.
                    batchDupCheck.Show();
                }
                else
                {
                    Logger.LogAppInfo("用户取消了批量查重");
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the dialog's, is logged and reported with a warning box.
                Logger.LogException(ex);
                MessageBoxEx.Show("批量查重失败。", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }


        public void MutiDupConfirm(Object sender, MutiDup.ConfirmEventArgs e)
        {
            // Null or empty name lists leave both fields unchanged. Otherwise a new list is filled
            // with copies of the names, so later changes to e.docNames do not affect it.
            if (e.docNames != null && e.docNames.Count > 0) { isMutiDup = true; docFullNames = new List<string>(); docFullNames.AddRange(e.docNames); }
        }



        #endregion

        /// <summary>
        /// Checks and prepares the active document before a review, then dispatches by clickType.
        /// It refuses a .doc that already has a sibling .docx, and stops if backup saving,
        /// compatibility handling or unprotecting fails. It also needs a document saved to disk,
        /// saves unsaved changes, clears undo, then runs the worker. Paths reaching the end
        /// re-apply proofing protection to the then-active document.
        /// </summary>
        private void Prejudge(ClickType clickType, bool refresh = false, string controlId = "")
        {
            bool isDoc = false;
            string originFile = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument.FullName;//处理的原文稿名
            // The extension test is case-insensitive, so report.DOC counts as .doc. If report.docx
            // already exists in the same folder, the check stops with a message.
            if (Path.GetExtension(originFile).ToLower().Equals(".doc"))
            {
                isDoc = true;
                string newDocxFile = Path.ChangeExtension(originFile, ".docx");
                if (File.Exists(newDocxFile))
                {
                    MessageBoxEx.Show("审校需将doc稿件另存为docx稿件，当前位置已有同名的docx稿件，请手动另存为docx后再审校。",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
            // Save-and-backup must succeed, or nothing else runs.
            if (!ReviewCommonLogic.SaveAndbakFile(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument))
            {
                return;
            }
            // The compatibility-mode step must return true before the review can continue.
            if (!WordProccess.WordCompatibilityMode(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument, true))
            {
                return;
            }
            WordProtect wordProtect = new WordProtect(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument);
            // Protection is lifted only on a protected document. If it cannot be lifted, the
            // document is treated as encrypted and the check stops.
            if (_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument.ProtectionType != WdProtectionType.wdNoProtection)
            {
                if (!wordProtect.UnProtect_proof())
                {
                    MessageBoxEx.Show("当前文档为加密文档，请解密后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            // With no open documents the else branch shows the no-document message.
            int count = _journalPlugIn.GetApplication().CesApplication.Application.Documents.Count; ///检查是否存在打开的Word
            if (count > 0)
            {
                try
                {
                    Microsoft.Office.Interop.Word.Document wordDocument = _journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument; //获取当前使用的word文档
                    // A document that has never been saved has no file at FullName, so the user
                    // must save it first.
                    if (!File.Exists(wordDocument.FullName))
                    {
                        MessageBoxEx.Show("当前文档未保存，请先保存文档。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    Logger.LogAppInfo("wordDocument.Saved");
                    try
                    {
                        if (!wordDocument.Saved)//文件未修改之前不执行保存
                        {
                            wordDocument.Save();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogException(ex);
                        MessageBoxEx.Show("审校需将文档提升为非兼容模式后保存，请保存文档后重试。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // The undo list is cleared, so after the review the undo stack holds only the
                    // review's own changes.
                    wordDocument.UndoClear(); //清除undo列表；
                    // Security evidence is verified only when an assembly is available and
                    // BaseClass.Security is false.
                    Assembly assembly = BaseClass.GetAssembly;
                    if (null != assembly && !BaseClass.Security)
                    {
                        BaseClass.VerifySecurityEvidenceForIsolatedStorage(assembly, false);
                    }
                    // REVIEW, STYLE and DUPCHECK have their own workers; MULTFUNCTION and any
                    // other value go to the one-click run.
                    switch (clickType)
                    {
                        case ClickType.REVIEW:
                            ContentControlEvent contentControlEvent = new ContentControlEvent(reviewErrorTypeList);
                            OnClickReview(_journalPlugIn.GetApplication().CesApplication.Application, wordDocument, contentControlEvent, controlId, isDoc, originFile);
                            // After a character review, the error-type list is reloaded from
                            // WordProccess for the next review.
                            reviewErrorTypeList = BrabeDex.Common.WordProccess.GetReviewErrorTypeList();
                            break;
                        case ClickType.STYLE:
                            OnClickStyle(wordDocument, isDoc, originFile, controlId, refresh);
                            break;
                        case ClickType.DUPCHECK:
                            OnClickDup(wordDocument, isDoc, originFile);
                            break;
                        default:
                            StartClickMultFunction(_journalPlugIn.GetApplication().CesApplication.Application, isDoc, originFile, controlId);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Every exception here is logged. Thread-abort exceptions are also mailed with
                    // no document, and then the no-document message is shown for any exception.
                    Logger.LogException(ex);
                    if (ex.Message.Contains("正在终止线程") || ex.Message.Contains("Thread was being aborted"))
                    {
                        string errorDetails = DisposeException.ErrorDetails(ex);
                        MessageData msg = new MessageData(MessageType.UNEXPECTED, null, errorDetails, controlId);
                        MessageUtility.SendMailMethod(msg);
                    }
                    MessageBoxEx.Show("当前无word文档打开，请打开文档后再进行检查。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                MessageBoxEx.Show("当前无word文档打开，请打开文档后再进行检查。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Protection goes onto the document active now, which may not be the one unprotected
            // above if a review reopened the manuscript.
            wordProtect.SetDocument(_journalPlugIn.GetApplication().CesApplication.Application.ActiveDocument);
            wordProtect.Protect_proof();
        }

        /// <summary>
        /// Only logs whether originFile is still among the open documents; it changes no state. The
        /// match uses ordinal string Equals on FullName, so paths that differ only in letter case
        /// count as different documents.
        /// </summary>
        private void ActiveWord(Microsoft.Office.Interop.Word.Application application,string originFile)
        {
            try
            {
                if (application.Documents.Count == 0)
                {
                    Logger.LogAppInfo("审校结束后没有打开的文档！");
                    return;
                }
                bool isExist = false;
                foreach (Word.Document doc in application.Documents)
                {
                    if (doc.FullName.Equals(originFile))
                    {
                        Logger.LogAppInfo("审校结束后原处理文档存在！");
                        isExist = true; break;
                    }
                }
                if (!isExist)
                {
                    Logger.LogAppInfo("审校结束后原处理文档不存在！");
                }
            }
            catch (Exception ex)
            {
                Logger.LogAppInfo("一键审校判断文档是否存在异常。");
                Logger.LogException(ex);
            }
        }
    }
}
