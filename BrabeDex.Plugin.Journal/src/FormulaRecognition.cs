/*
 * Keeps a task-pane list of pictures taken from the active Word document. Each picture is turned
 * into a JPEG under _originImageDir and sent to a recognition web service. The LaTeX that comes
 * back is rendered into a preview image through MathTypeManager, and on request the picture in the
 * document is replaced by an equation object pasted from the clipboard. Entries live in
 * _dictIDImageInfo, keyed by the id stored in each shape's alternative text, while _dtMode and
 * _imageIdColumnList mirror the subset that dgvImage shows under the InsertcomboBox filter.
 * InitImageInfoList and FormulaCheck run on BackgroundWorker threads behind a modal ProcessForm;
 * they read a copied, extracted docx with the Open XML SDK and match elements to _imagesMap by
 * that id. Most button handlers end with RecognResult_Save, which writes the entry flags into the
 * document package so RecognResult_load can rebuild each entry's paths from its id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using BrabeDex.Common.Capture;
using BrabeDex.Plugin.Core;
using EquationConverter;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Vml;
using DocumentFormat.OpenXml.Vml.Office;
using DocumentFormat.OpenXml.Wordprocessing;
using ImageInfo = BrabeDex.Common.ImageInfo;
using ImageLayout = BrabeDex.Common.ImageLayout;
using Logger = Founder.Proofread.Log.Logger;
using MessageBoxEx = BrabeDex.Common.MessageBoxEx;
using Microsoft.Office.Interop.Word;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Application = Microsoft.Office.Interop.Word.Application;
using Color = System.Drawing.Color;
using Control = System.Windows.Forms.Control;
using Document = Microsoft.Office.Interop.Word.Document;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Path = System.IO.Path;
using Point = System.Drawing.Point;
using Shape = DocumentFormat.OpenXml.Vml.Shape;
using Style = DocumentFormat.OpenXml.Wordprocessing.Style;
using Task = System.Threading.Tasks.Task;

namespace BrabeDex.Plugin.Journal
{
    public partial class FormulaRecognition : UserControl
    {
        #region global value

        /// <summary>
        /// The members follow the order of the InsertcomboBox items, so CreateDgv can cast
        /// SelectedIndex straight to this type: index 0 is NotInserted, 1 is Inserted and 2 is All.
        /// </summary>
        public enum InsertState
        {
            /// <summary>
            /// Selects entries whose isFormula is false, meaning pictures that have not yet been
            /// replaced by an equation object.
            /// </summary>
            NotInserted = 0,
            /// <summary>
            /// Selects entries whose isFormula is true; SelectLevel turns off the add, update and
            /// recognize buttons for this view.
            /// </summary>
            Inserted = 1,
            /// <summary>
            /// Gets the value 2 implicitly; SelectLevel also ends up in its branch for any index
            /// that matches neither member above, such as -1 when nothing is selected.
            /// </summary>
            All
        }

        /// <summary>
        /// namespace
        /// </summary>
        private string _nameSpace = "";

        /// <summary>
        /// 插件应用
        /// </summary>
        private IPluginApplication _pluginApplication;


        /// <summary>
        /// 文档对象
        /// </summary>
        private Document _document;

        /// <summary>
        /// 列表头全选框
        /// </summary>
        private DatagridViewCheckBoxHeaderCell _cbHeader;

        /// <summary>
        /// 公式编辑窗口
        /// </summary>
        private FormulaIntermForm _form;

        /// <summary>
        /// 上一次定位的行
        /// </summary>
        private DataGridViewRow preRow;

        /// <summary>
        /// 图片信息预处理后台任务
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker1;

        /// <summary>
        /// 公式一致性检查后台任务
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundFormulaCheck;

        /// <summary>
        /// MathType是否出现异常
        /// </summary>
        private bool _isMathTypeError;

        /// <summary>
        /// 公式信息的得惊悚对象
        /// </summary>
        private Dictionary<string, FormulaImageInfo> _dictIDImageInfo = new Dictionary<string, FormulaImageInfo>();

        /// <summary>
        /// datatable数据源
        /// </summary>
        private DataTable _dtMode = new DataTable();

        /// <summary>
        /// list图片编号列表
        /// </summary>
        private List<string> _imageIdColumnList = new List<string>();

        /// <summary>
        /// 当前公式image Id
        /// </summary>
        private string _curImageId = string.Empty;

        /// <summary>
        /// 现实最大图片数量
        /// </summary>
        private int _nMaxDisplayCount = 500;

        /// <summary>
        /// 缩放比例
        /// </summary>
        private float _scaleY = 1;

        /// <summary>
        /// 临时文件夹
        /// </summary>
        private string _tempFormulaDir = string.Empty;

        /// <summary>
        /// 公式文档目录
        /// </summary>
        private string _TempDocumentDir = string.Empty;

        /// <summary>
        /// 公式文档原图目录
        /// </summary>
        private string _originImageDir = string.Empty;

        /// <summary>
        /// 公式文档识别图目录
        /// </summary>
        private string _resultImageDir = string.Empty;

        /// <summary>
        /// 公式文档识别图目录
        /// </summary>
        private string _resultDir = string.Empty;

        /// <summary>
        /// 公式检查数量统计
        /// </summary>
        private FormulaCheckNum _formulaCheckNum = new FormulaCheckNum();

        /// <summary>
        /// 公式文件的全局对应关系
        /// </summary>
        private Dictionary<string, ImageInfo> _imagesMap = new Dictionary<string, ImageInfo>();

        #endregion global value

        #region 公式识别文件

        /// <summary>
        /// 公式识别文件
        /// </summary>
        private Microsoft.Office.Tools.CustomTaskPane _pane;

        #endregion

        #region main event

        /// <summary>
        /// 初始化公式识别控件
        /// </summary>
        /// <param name="pluginApplication">应用插件</param>
        /// <param name="isToggleBotton"></param>
        /// <param name="nameSpace"></param>
        public FormulaRecognition(IPluginApplication pluginApplication, bool isToggleBotton, string nameSpace)
        {
            // Builds the designer controls before anything below touches the grid, buttons or
            // tooltip.
            InitializeComponent();
            _pluginApplication = pluginApplication;

            try
            {
                // If no document is active, the exception also skips the _nameSpace assignment and
                // leaves it empty. RecognResult_load and RecognResult_Save both use that field.
                // IsAccessible then stays false, and the ribbon keeps the pane hidden.
                _document = _pluginApplication.CesApplication.Application.ActiveDocument;
                _nameSpace = nameSpace;
                this.IsAccessible = true;
            }
            catch (Exception ex)
            {
                // The failure is only logged, so construction still succeeds and later code has to
                // cope with _document being null.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 加载识别信息
        /// </summary>
        /// <param name="document"></param>
        /// <param name="nameSpace"></param>
        /// <returns></returns>
        private bool RecognResult_load(Document document, string nameSpace)
        {
            // Rebuilds _dictIDImageInfo from the XML part stored for nameSpace. It returns true
            // only when the part exists, its documentDir attribute names an existing folder, and
            // the originImage, resultImage and result subfolders all exist; any exception,
            // including a missing attribute, is logged and returned as false.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                string resultContent = Utility.GetPackInfoPart(document, nameSpace);
                if (string.IsNullOrEmpty(resultContent))
                {
                    // An absent or empty part means nothing has been saved for this document yet,
                    // so the method stops before touching any field.
                    return false;
                }

                xmlDoc.LoadXml(Utility.GetPackInfoPart(document, nameSpace));
                XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                // XPath 1.0 can't match namespaced elements without a prefix, so prefix a is bound
                // to the namespace URI and used in the Formula query below.
                string prex = "a";
                xmlnsManager.AddNamespace(prex, _nameSpace);

                XmlNode xnFormulaRecognize = xmlDoc.DocumentElement;

                // A root without documentDir makes Attributes[...] null; the resulting exception
                // ends in the catch and the method returns false.
                string documentDir = xnFormulaRecognize.Attributes["documentDir"].Value.ToString();

                // The four directory fields are set as soon as the stored folder exists, so they
                // keep these values even when a missing subfolder makes the method return false.
                if (!string.IsNullOrEmpty(documentDir) && Directory.Exists(documentDir))
                {
                    _TempDocumentDir = documentDir;
                    _originImageDir = Path.Combine(_TempDocumentDir, "originImage");
                    _resultImageDir = Path.Combine(_TempDocumentDir, "resultImage");
                    _resultDir = Path.Combine(_TempDocumentDir, "result");
                    if (Directory.Exists(_originImageDir) && Directory.Exists(_resultImageDir) &&
                        Directory.Exists(_resultDir))
                    {
                        // Matches Formula elements at any depth under the root; each one carries a
                        // single entry's id and flags.
                        XmlNodeList xnlFormulas = xmlDoc.DocumentElement.SelectNodes(".//" + prex + ":Formula",
                            xmlnsManager);
                        foreach (XmlNode xnFormula in xnlFormulas)
                        {
                            string imageId = xnFormula.Attributes["id"].Value.ToString();
                            // The paths are rebuilt from the id: originImage\<id>.jpg,
                            // resultImage\<id>.jpg, and result\<id>_mathml.xml and <id>_Latex.xml.
                            // Only the flags and the display type come from the XML, and
                            // inlineShape is not stored.
                            string originalJpgPath = Path.Combine(_originImageDir, imageId + ".jpg");
                            string imageResultPath = Path.Combine(_resultImageDir, imageId + ".jpg");
                            string resultMathml = Path.Combine(_resultDir, imageId + "_mathml.xml");
                            string resultLaTeX = Path.Combine(_resultDir, imageId + "_Latex.xml");
                            FormulaImageInfo picInfo = new FormulaImageInfo();
                            picInfo.imageId = xnFormula.Attributes["id"].Value.ToString();
                            // TryParse leaves the out field false when the text can't be read, so
                            // a damaged flag loads as false instead of failing the load.
                            bool.TryParse(xnFormula.Attributes["isFormula"].Value.ToString(), out picInfo.isFormula);
                            bool.TryParse(xnFormula.Attributes["isFormulaCheck"].Value.ToString(), out picInfo.isFormulaCheck);
                            bool.TryParse(xnFormula.Attributes["isResultMathML"].Value.ToString(), out picInfo.isResultMathML);
                            // ParseResultdisplayType receives the entry's field by ref and can set
                            // the display type directly.
                            FormulaHelp.ParseResultdisplayType(xnFormula.Attributes["ResultdisplayType"].Value.ToString(), ref picInfo.ResultdisplayType);
                            picInfo.originalJpgPath = originalJpgPath; //原图的jpg图片
                            picInfo.imageLatex = resultLaTeX; //识别latex保存路径
                            picInfo.imagemathxml = resultMathml; //识别mathml保存路径
                            picInfo.imageResultPath = imageResultPath; //识别结果图片，用于界面显示的，或者更改公式的
                            // Dictionary.Add throws on a repeated id; the catch then returns
                            // false, while entries added before that point remain in
                            // _dictIDImageInfo.
                            _dictIDImageInfo.Add(imageId, picInfo);
                        }
                        // Returns true even when no Formula element was found, as long as the
                        // folders exist.
                        return true;
                    }
                }
                return false;
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// 保存识别信息
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        private void RecognResult_Save(Document document)
        {
            // Serialises the id, the three flags and the display type of every entry under the
            // stored namespace. Paths and the shape reference are not written, because
            // RecognResult_load rebuilds the paths from the id. XAttribute writes bools as true or
            // false, which bool.TryParse reads back.
            XNamespace nameSpace = _nameSpace;
            List<XElement> formulaRecognitionElements = new List<XElement>();
            foreach (FormulaImageInfo picInfo in _dictIDImageInfo.Values)
            {
                XElement xeFormula = new XElement(nameSpace + "Formula",
                    new XAttribute("id", picInfo.imageId),
                    new XAttribute("isFormula", picInfo.isFormula),
                    new XAttribute("isFormulaCheck", picInfo.isFormulaCheck),
                    new XAttribute("isResultMathML", picInfo.isResultMathML),
                    new XAttribute("ResultdisplayType", picInfo.ResultdisplayType)
                );
                formulaRecognitionElements.Add(xeFormula);
            }

            // The documentDir attribute on the root lets a later load find the working folders; an
            // empty _TempDocumentDir is written as it is and fails the Directory.Exists test on
            // load.
            XElement xeFormulasRecogniteRoot =
                new XElement(nameSpace + "FormulaRecogniteRoot",
                    new XAttribute("documentDir", _TempDocumentDir),
                    formulaRecognitionElements.ToList()
                );

            // The XML is stored in the package first and the document is saved afterwards, which
            // is how the part reaches the file on disk.
            Utility.SaveFormulaRecognTreeToDocx(document, xeFormulasRecogniteRoot.ToString(), _nameSpace);
            FormulaHelp.SaveDocument(document);
        }

        /// <summary>
        /// 初始化mapobject 和图片
        /// </summary>
        private void InitImageInfo()
        {
            // Prepares _imagesMap for the active document. It refuses read-only or never-saved
            // documents, turns screen updating off, runs backgroundWorker1_DoWork behind a modal
            // ProcessForm, and restores the recorded Word state in finally.
            StringDefinition.IsSendRefreshMessage = true;
            try
            {
                // The active document is read again on every call, so the scan targets the
                // document in front of the user; if reading it fails, the previous _document
                // stays.
                _document = _pluginApplication.CesApplication.Application.ActiveDocument;
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
            if (_document != null)
            {
                //检查文档是否为只读情况
                if (_document.ReadOnly)
                {
                    MessageBoxEx.Show("目前为只读文档，请修改为可编辑状态后重试。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The worker copies the file from FullName on disk, so a document that has never
                // been saved can't be processed.
                if (!File.Exists(_document.FullName))
                {
                    //新增判定文件是否保存。
                    MessageBoxEx.Show("当前文档未保存，请先保存文档。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // WordState records the application settings before screen updating is switched
                // off; InitState in finally puts them back, also when an exception occurs.
                WordState wordState = new WordState(_pluginApplication.CesApplication.Application);
                wordState.SaveInitState();
                _document.Application.ScreenUpdating = false;

                try
                {
                    wordState.FinalState();
                    _backgroundWorker1.WorkerReportsProgress = true;
                    _backgroundWorker1.WorkerSupportsCancellation = true;
                    // This method doesn't create the worker: _backgroundWorker1 must hold a fresh
                    // instance on entry, because every run that gets this far disposes the worker
                    // and sets the field to null.
                    _backgroundWorker1.DoWork +=
                        new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
                    _backgroundWorker1.RunWorkerCompleted +=
                        new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
                    ProcessForm form = new ProcessForm(_backgroundWorker1);
                    form.Note = "是否取消当前公式图片信息预处理？";
                    form.Text = "公式图片信息预处理中......";
                    form.FormTitle = "公式图片信息预处理中......";
                    // The worker starts before ShowDialog, which blocks this thread until the
                    // progress form closes, so the disposal below happens only after the form is
                    // gone.
                    _backgroundWorker1.RunWorkerAsync();
                    form.ShowDialog();
                    _backgroundWorker1.Dispose();
                    _backgroundWorker1 = null;
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
                finally
                {
                    _document.Application.ScreenUpdating = true;
                    wordState.InitState();
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// 发送文档邮件后，客户没有处理直接关闭文档，则关闭文档重新打开
        /// </summary>
        /// <returns></returns>
        private bool ReOpenDocument()
        {
            // Looks for an INCLUDEPICTURE field that has a result and, if one exists, closes the
            // document without saving and opens it again from the same path. It returns false only
            // when closing or reopening throws; in every other case, including when no reopen was
            // needed, it returns true.
            bool b = true;
            bool bReOpen = false;
            Microsoft.Office.Interop.Word.Fields fields = _document.Fields;
            // Word collections are 1-based, so the loop runs from 1 through Count inclusive.
            for (int i = 1; i <= fields.Count; i++)
            {
                if (WdFieldType.wdFieldIncludePicture == fields[i].Type && null != fields[i].Result)
                {
                    bReOpen = true;
                    break;
                }
            }
            //如果找到插入图片域，则关闭文档重新打开
            if (bReOpen)
            {
                Application wordApplication = this._pluginApplication.CesApplication.Application;
                Document docCurrent = WordProccess.GetActiveDocument(this._pluginApplication.CesApplication.Application, this._document);
                string strFileName = "";
                string strFileFolder = string.Empty;
                try
                {
                    Object objMissing = System.Reflection.Missing.Value;
                    Object objFalse = false;
                    Object objTrue = true;

                    strFileName = docCurrent.FullName;
                    // wdDoNotSaveChanges discards edits made since the last save, so the reopened
                    // document is exactly the file on disk.
                    docCurrent.Close(WdSaveOptions.wdDoNotSaveChanges, ref objMissing, ref objMissing);
                    docCurrent = null;
                    Object strFile = strFileName;

                    // Positional Open arguments: ConfirmConversions and ReadOnly are false,
                    // Visible is true, and every other parameter is left at Missing.
                    docCurrent = wordApplication.Documents.Open(
                        ref strFile,
                        ref objFalse, ref objFalse, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objMissing, ref objMissing,
                        ref objMissing, ref objMissing, ref objTrue, ref objMissing,
                        ref objMissing, ref objMissing, ref objMissing);
                    // Later calls work on the reopened document through _document.
                    this._document = docCurrent;
                }
                catch (System.Exception ex)
                {
                    // On failure the case is reported through MessageUtility together with the
                    // file name; _document keeps its earlier reference because the assignment
                    // above was never reached.
                    string msg = DisposeException.ErrorDetails(ex);
                    MessageData message = new MessageData(MessageType.OpenDocument, docCurrent, msg, "公式识别-初始化图片信息", "");
                    MessageUtility.SendMailMethod(message, false, strFileName);
                    return false;
                }
            }

            return b;
        }

        /// <summary>
        /// 后台加载图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs on the worker thread. The scan comes first, then the reopen check, and 100 is
            // reported last whatever the scan did, including after a cancellation.
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            InitImageInfoList(_document, worker);
            ReOpenDocument();
            FormHandle.ReportProgress(ref worker, 100);
        }

        /// <summary>
        /// 加载图片结束
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception thrown in DoWork arrives here as e.Error and is only shown; a cancelled
            // run needs no further step.
            if (e.Error != null)
            {
                MessageBoxEx.Show(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (e.Cancelled)
            {
                return;
            }
        }

        /// <summary>
        /// 预处理，initImageInfo
        /// </summary>
        /// <param name="document"></param>
        /// <param name="worker"></param>
        private void InitImageInfoList(Document document, System.ComponentModel.BackgroundWorker worker)
        {
            // Fills the _imagesMap entries found by IdentifyImage with data read from a copy of
            // the saved file: page, size, caption, the image file inside the extracted package,
            // the original image of a replaced picture, layout and a default state. Progress goes
            // from 25 through IdentifyImage's band, then 70 to 80 for drawings, 80 to 90 for VML
            // pictures and 90 to 95 for embedded objects.
            try
            {
                Logger.LogAppInfo("InitImageInfoList start time new: " + DateTime.Now.ToString());
                // Repeats InitImageInfo's read-only and saved-file checks, because this code reads
                // the file from disk on the worker thread.
                if (document.ReadOnly)
                {
                    return;
                }
                if (!File.Exists(document.FullName))
                {
                    return;
                }
                // RelTable receives the same dictionary instance, not a copy, so anything written
                // through RelTable changes _imagesMap itself.
                ImagePropertyObserver.RelTable = _imagesMap;
                int nProcessValue = 0;
                nProcessValue = 25;
                //获取ImageMap
                this.IdentifyImage(document, nProcessValue, 70, worker);
                // A cancel during IdentifyImage skips the file copy and the whole XML pass.
                if (null != worker && worker.CancellationPending)
                {
                    return;
                }
                Logger.LogAppInfo("InitImageInfoList time 1 step new: " + DateTime.Now.ToString());
                string fileToOpen = string.Empty;
                {
                    // The GUID prefix gives the copy a new name on every run, so File.Copy, which
                    // throws when the target exists, never meets an earlier copy; for example
                    // paper.docx is copied to the GUID followed by paper.docx inside
                    // _TempDocumentDir.
                    fileToOpen = Path.Combine(_TempDocumentDir, Guid.NewGuid().ToString() + Path.GetFileName(_document.FullName));
                    File.Copy(_document.FullName, fileToOpen);
                }
                // Folder for the extracted package. Part URIs such as /word/media/image1.png are
                // later turned into files under this folder by swapping the slashes, giving
                // tempOOxmlPath plus \word\media\image1.png.
                string tempOOxmlPath = Path.Combine(_TempDocumentDir, Guid.NewGuid().ToString());
                // Extract the file to the current directory.
                FormulaHelp.ExtractDocument(fileToOpen, tempOOxmlPath);

                ImageInfo imageInfo = null;
                ImageProperty imageProperty = null;
                Logger.LogAppInfo("time 2 step new: " + DateTime.Now.ToString());
                // Characters stripped from the start of the next paragraph's text before the
                // caption test; backspace, bell and NUL are included because \s in the pattern
                // does not match them.
                char[] trimArray = { ' ', '\t', '\f', '\v', '\b', '\a', '\0' };
                string numberPattern = @"[\.．–－—-]+";
                // Caption pattern, anchored at the start: optional whitespace, the character 图,
                // whitespace, then a number or one capital letter, followed by up to two parts.
                // Each part is a separator run from numberPattern and one character of the class
                // [\d+], a digit or a plus sign. For example 图 3-2 and 图A.1 match, while text with
                // anything other than whitespace before 图 does not.
                string imagePattern = string.Format(@"^[\s]*图[\s]*(\d+|[A-Z])({0}[\d+])?({0}[\d+])?", numberPattern);

                //docx中样式数量过多，调用接口出现bug
                GeneralRepair.WordprocessingDocumentNormal(fileToOpen);
                // The copy is opened read-only, so nothing is written back into it.
                using (WordprocessingDocument package = WordprocessingDocument.Open(fileToOpen, false))
                {
                    MainDocumentPart mainPart = package.MainDocumentPart;

                    Body body = mainPart.Document.Body;
                    // The element lists are materialised once, so the loops below walk a fixed
                    // snapshot of the body.
                    List<Drawing> drawings = body.Descendants<Drawing>().ToList();
                    List<Picture> pictures = body.Descendants<Picture>().ToList();
                    List<EmbeddedObject> embeddedObjects = body.Descendants<EmbeddedObject>().ToList();
                    // drawing is captured by getImageRelationId and fillDrawingSize, which read
                    // whatever the drawings loop assigned last; calling either of them before that
                    // assignment would hit null.
                    Drawing drawing = null;
                    Picture pictureObject;
                    EmbeddedObject embeddedObject;
                    ///word2010之前生成的公式，需要删除的图片形状与文档中image中的id不匹配，所以需要对用户进行提示
                    ///加载历史中所有删除的公式图片id与embedid对的表
                    List<string> imageIdMaps = new List<string>();
                    // The two lists are filled in parallel and paired by position below, so the id
                    // at index i belongs to the relationship id at index i.
                    List<string> rIdImageMaps = new List<string>();
                    Dictionary<string, string> deletedImageMap = new Dictionary<string, string>();
                    FormulaHelp.GetAllDeletedImageId(_document, imageIdMaps, rIdImageMaps);
                    for (int i = 0; i < imageIdMaps.Count; i++)
                    {
                        // Assigning through the indexer lets a repeated id keep the later
                        // relationship instead of throwing.
                        deletedImageMap[imageIdMaps[i]] = rIdImageMaps[i];
                    }
                    #region getElementMessage
                    // Sets IsInTable and picNote on imageInfo from the paragraph around element.
                    // Only inline images outside a table get a caption search; for every other
                    // image picNote ends up empty.
                    Action<OpenXmlElement> fillImageNote = (element) =>
                    {
                        OpenXmlElement parent = element.Parent;
                        // Climbs to the enclosing paragraph. An element without a paragraph
                        // ancestor reaches a null parent, and the resulting exception ends the
                        // whole scan in the outer catch.
                        while (!(parent is Paragraph))
                            parent = parent.Parent;

                        if (parent.Parent != null && parent.Parent is TableCell)
                            imageInfo.IsInTable = true;
                        else
                            imageInfo.IsInTable = false;

                        // Map from style id to style name, rebuilt on every call; ToDictionary
                        // throws when two styles share an id.
                        var styleNames = package.MainDocumentPart.StyleDefinitionsPart.Styles.Descendants<Style>().
                            ToDictionary(style => style.StyleId.Value, style => style.StyleName);

                        // Looks for a caption first in the text after the image's own run within
                        // the same paragraph. If none is found it tries the next paragraph, whose
                        // text must match the pattern or whose style must be named 图题.
                        Func<string, bool> regexMatch = (regex) =>
                        {
                            List<Run> runs = (parent as Paragraph).Descendants<Run>().ToList();
                            // A paragraph with a single run has no text after the image, so the
                            // same-paragraph test is skipped.
                            if (runs.Count > 1)
                            {
                                // When element's parent is not a Run, the cast gives null, IndexOf
                                // returns -1 and the loop starts at 0, so the text of the whole
                                // paragraph is tested.
                                int index = runs.IndexOf(element.Parent as Run);
                                StringBuilder sb = new StringBuilder();

                                for (int i = index + 1; i < runs.Count; i++)
                                {
                                    sb.Append(runs[i].InnerText);
                                }

                                // The pattern is anchored with ^, so the text after the image
                                // counts only if it begins with the caption: 图1 结构 matches, 见图1
                                // does not.
                                if (!string.IsNullOrEmpty(sb.ToString()) && Regex.IsMatch(sb.ToString(), regex))
                                {
                                    imageInfo.picNote = sb.ToString();
                                }
                            }


                            // A caption found in the same paragraph wins, and the next paragraph
                            // is consulted only while picNote is empty; this is why the drawings
                            // loop clears picNote before calling fillImageNote.
                            if (!string.IsNullOrEmpty(imageInfo.picNote))
                                return true;

                            Paragraph paragraphNext = (parent as Paragraph).NextSibling<Paragraph>();
                            if (paragraphNext != null && !string.IsNullOrEmpty(paragraphNext.InnerText))
                            {
                                ParagraphStyleId paragraphStyleId = null;
                                if (paragraphNext.ParagraphProperties != null && paragraphNext.ParagraphProperties.ParagraphStyleId != null)
                                {
                                    paragraphStyleId = paragraphNext.ParagraphProperties.ParagraphStyleId;
                                }
                                // Runs inside a tracked deletion (DeletedRun) are left out, so
                                // deleted caption text is not matched.
                                var runsUn = paragraphNext.Descendants<Run>().Where(r => !(r.Parent is DeletedRun)).ToList();
                                StringBuilder sb = new StringBuilder();
                                for (int i = 0; i < runsUn.Count; i++)
                                {
                                    sb.Append(runsUn[i].InnerText);
                                }

                                string result = sb.ToString().TrimStart(trimArray);
                                // The style lookup throws KeyNotFoundException when the paragraph
                                // names a style id that is absent from the styles part; the outer
                                // catch handles it.
                                if (Regex.IsMatch(result, regex) || (paragraphStyleId != null && styleNames[paragraphStyleId.Val].Val.Value.Equals("图题")))
                                {
                                    imageInfo.picNote = result;
                                    return true;
                                }
                            }
                            return false;
                        };
                        // isMatch stays false for floating images and for images in tables, which
                        // clears any caption text.
                        bool isMatch = false;
                        if (!imageInfo.isInline)
                            isMatch = false;
                        else if (!imageInfo.IsInTable)
                            isMatch = regexMatch(imagePattern);

                        if (!isMatch)
                            imageInfo.picNote = string.Empty;
                    };

                    // Relationship id of the first a:blip in the current drawing: the embedded id
                    // when present, otherwise the linked id, otherwise empty.
                    Func<string> getImageRelationId = () =>
                    {
                        string imageRelationId = string.Empty;
                        var blips = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Blip>().ToList();

                        if (blips.Count == 0)
                            return string.Empty;

                        DocumentFormat.OpenXml.Drawing.Blip blip = blips[0];
                        if (blip.Embed != null)
                            imageRelationId = blip.Embed.Value;
                        else if (blip.Link != null)
                            imageRelationId = blip.Link.Value;
                        return imageRelationId;
                    };

                    // Relationship id of the first VML v:imagedata under element; it serves VML
                    // pictures and embedded objects.
                    Func<OpenXmlElement, string> getElementRelationId = (element) =>
                    {
                        string imageRelationId = string.Empty;
                        List<ImageData> picImageDatas = element.Descendants<ImageData>().ToList();
                        if (picImageDatas.Count == 0)
                            return string.Empty;

                        ImageData PicimageData = picImageDatas[0];
                        if (PicimageData.RelationshipId != null)
                            imageRelationId = PicimageData.RelationshipId.Value;
                        return imageRelationId;
                    };

                    // Turns a relationship id into a location: the part URI for an internal part,
                    // the local path for an external file link, and empty for anything else,
                    // including a web link. Both lookup tables are rebuilt on every call.
                    Func<string, string> imageUri = (rIdImage) =>
                    {
                        string normalImageUri = string.Empty;
                        Dictionary<string, OpenXmlPart> PartContainer =
                        mainPart.Parts.ToDictionary(part => part.RelationshipId, part => part.OpenXmlPart);
                        Dictionary<string, ExternalRelationship> ExternaRelationshipContainer =
                        mainPart.ExternalRelationships.ToDictionary(p => p.Id);
                        if (PartContainer.Keys.Contains(rIdImage))
                        {
                            OpenXmlPart imagePart = PartContainer[rIdImage];
                            try
                            {
                                // Part URIs are package-relative, such as /word/media/image1.emf,
                                // and fillImage maps them into the extracted folder.
                                normalImageUri = imagePart.Uri.ToString();
                            }
                            catch (Exception exception)
                            {
                                normalImageUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        else if (ExternaRelationshipContainer.ContainsKey(rIdImage))
                        {
                            ExternalRelationship externalImage = ExternaRelationshipContainer[rIdImage];
                            try
                            {
                                if (externalImage.Uri.IsFile)
                                {
                                    // Only a file link yields a path; any other external target
                                    // leaves the result empty.
                                    normalImageUri = externalImage.Uri.LocalPath;
                                }
                            }
                            catch (Exception exception)
                            {
                                normalImageUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        return normalImageUri;
                    };

                    // Size in points for the current drawing. wp:extent holds EMUs and 12700 EMUs
                    // make one point, so cx = 1270000 gives 100.00; the value is rounded to two
                    // decimals by formatting it as text and parsing it again. Without an extent,
                    // the size comes from the Word shape or inline shape held in _imagesMap.
                    Action<string> fillDrawingSize = (id) =>
                    {
                        List<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent> extents = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent>().ToList();
                        float width = 0.0f;
                        float height = 0.0f;

                        if (extents.Count == 0)
                        {
                            // Floating entries take the size of the Word Shape and inline entries
                            // the size of the InlineShape, both in points.
                            if (!_imagesMap[id].isInline)
                            {
                                Microsoft.Office.Interop.Word.Shape shape;
                                shape = _imagesMap[id].shape;
                                width = (float)shape.Width;
                                height = (float)shape.Height;
                            }
                            else
                            {
                                Microsoft.Office.Interop.Word.InlineShape inlineShape;
                                inlineShape = _imagesMap[id].inlineShape;
                                width = (float)inlineShape.Width;
                                height = (float)inlineShape.Height;
                            }
                        }
                        else
                        {
                            DocumentFormat.OpenXml.Drawing.Wordprocessing.Extent extent = extents[0];
                            long cx = extent.Cx;
                            long cy = extent.Cy;
                            width = float.Parse((cx / 12700f).ToString("#0.00"));
                            height = float.Parse((cy / 12700f).ToString("#0.00"));
                        }

                        // An existing ImageSize object is updated in place, so every other holder
                        // of that object sees the new values.
                        if (imageInfo.Size == null)
                        {
                            ImageSize size = new ImageSize();
                            size.Width = width;
                            size.Height = height;
                            imageInfo.Size = size;
                        }
                        else
                        {
                            imageInfo.Size.Width = width;
                            imageInfo.Size.Height = height;
                        }
                    };

                    // Size in points for VML content, parsed from the first v:shape's style when
                    // that style has exactly two ';'-separated entries. width:36pt;height:12pt
                    // gives 36 and 12, and width:0.5in gives 36 because an inch is 72 points. Any
                    // other form, or a parse error, falls back to the Word object's size.
                    Action<OpenXmlElement, string> fillImageSize = (element, id) =>
                    {
                        List<Shape> picShapes = element.Descendants<Shape>().ToList();
                        // Callers reach this only after checking that the same element contains a
                        // v:shape, so index 0 exists.
                        Shape picShape = picShapes[0];
                        float width = 0.0f;
                        float height = 0.0f;
                        bool calResult = false;

                        if (picShape.Style != null)
                        {
                            List<string> extent = picShape.Style.Value.Split(';').ToList();
                            // A trailing semicolon or any extra entry makes the count differ from
                            // 2 and sends the size to the fallback; for example
                            // width:36pt;height:12pt; splits into three entries.
                            if (extent.Count == 2)
                            {
                                try
                                {
                                    if (extent[0].Contains("pt"))
                                    {
                                        width = float.Parse(extent[0].Split(':').Last().Replace("pt", ""));
                                    }
                                    else if (extent[0].Contains("in"))
                                    {
                                        // Inches convert at 72 points each.
                                        width = float.Parse(extent[0].Split(':').Last().Replace("in", "")) * 72;
                                    }
                                    if (extent[1].Contains("pt"))
                                    {
                                        height = float.Parse(extent[1].Split(':').Last().Replace("pt", ""));
                                    }
                                    else if (extent[1].Contains("in"))
                                    {
                                        height = float.Parse(extent[1].Split(':').Last().Replace("in", "")) * 72;
                                    }
                                    calResult = true;
                                }
                                catch (Exception exception)
                                {
                                    calResult = false;
                                    Logger.LogException(exception);
                                }
                            }
                        }

                        if (!calResult)
                        {
                            if (!_imagesMap[id].isInline)
                            {
                                Microsoft.Office.Interop.Word.Shape shape;
                                shape = _imagesMap[id].shape;
                                width = (float)shape.Width;
                                height = (float)shape.Height;
                            }
                            else
                            {
                                Microsoft.Office.Interop.Word.InlineShape inlineShape;
                                inlineShape = _imagesMap[id].inlineShape;
                                width = (float)inlineShape.Width;
                                height = (float)inlineShape.Height;
                            }
                        }
                        if (imageInfo.Size == null)
                        {
                            ImageSize size = new ImageSize();
                            size.Width = width;
                            size.Height = height;
                            imageInfo.Size = size;
                        }
                        else
                        {
                            imageInfo.Size.Width = width;
                            imageInfo.Size.Height = height;
                        }
                    };

                    // Page number from wdActiveEndPageNumber: the anchor's page for a floating
                    // shape, and the page of the shape's own range for an inline one. The inline
                    // branch reads imageInfo, which every caller has just set to _imagesMap[id],
                    // so both names refer to the same entry.
                    Action<string> fillPageIndex = (id) =>
                    {
                        if (!_imagesMap[id].isInline)
                        {
                            Microsoft.Office.Interop.Word.Shape shape = _imagesMap[id].shape;
                            object pageNumber = shape.Anchor.Information[WdInformation.wdActiveEndPageNumber];
                            imageInfo.pageIndex = pageNumber.ToString();
                        }
                        else
                        {
                            Microsoft.Office.Interop.Word.InlineShape inlineShape = imageInfo.inlineShape;
                            object pageNumber = inlineShape.Range.Information[WdInformation.wdActiveEndPageNumber];
                            imageInfo.pageIndex = pageNumber.ToString();
                        }
                    };

                    // Records where the image bytes are and what type they have. A URI that is
                    // already an existing file, as with an external link, is kept; a part URI is
                    // mapped into the extracted folder. The extension without its dot must parse
                    // case-insensitively as an ImageType name; an unknown or missing extension
                    // throws and is logged, leaving imagePath set and Type unchanged.
                    Action<string> fillImage = (uri) =>
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(uri))
                            {
                                if (File.Exists(uri))
                                {
                                    imageInfo.imagePath = uri;
                                }
                                else
                                {
                                    // Part URI to file: /word/media/image3.png becomes
                                    // tempOOxmlPath plus \word\media\image3.png.
                                    imageInfo.imagePath = tempOOxmlPath + uri.Replace(@"/", "\\");
                                }
                                string extension = Path.GetExtension(uri);
                                extension = extension.Substring(1, extension.Length - 1);
                                ImageType imageType = (ImageType)Enum.Parse(typeof(ImageType), extension, true);
                                imageProperty.Type = imageType.ToString();
                            }
                            else
                            {
                                imageInfo.imagePath = string.Empty;
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.LogException(exception);
                        }
                    };

                    // For a picture whose PrfName names a replaced image, originalImagePath is
                    // pointed at that image's file in the extracted package, and this happens only
                    // once. A PrfName missing from deletedImageMap clears both fields; an empty
                    // PrfName changes nothing.
                    Action fillOriginalImage = () =>
                    {
                        string deleteId = imageProperty.PrfName;
                        if (!string.IsNullOrEmpty(deleteId))
                        {
                            if (deletedImageMap.ContainsKey(deleteId))
                            {
                                if (string.IsNullOrEmpty(imageInfo.originalImagePath))
                                {
                                    string value = deletedImageMap[deleteId];
                                    string realalUri = imageUri(value);
                                    if (!string.IsNullOrEmpty(realalUri))
                                    {
                                        // Original images also live inside the extracted package,
                                        // so the same URI-to-file mapping applies to them.
                                        imageInfo.originalImagePath = tempOOxmlPath + realalUri.Replace(@"/", "\\");
                                    }
                                }
                            }
                            else
                            {
                                imageInfo.originalImagePath = string.Empty;
                                imageProperty.PrfName = string.Empty;
                            }
                        }
                    };

                    // Pulls the id out of the description text. It splits on ';', takes the first
                    // entry containing id anywhere, and returns the text between that entry's
                    // first and second ':'; for a;id:abc;b:1 the result is abc. An entry that
                    // contains id but has no ':' throws IndexOutOfRangeException, which the outer
                    // catch handles.
                    Func<string, string> getProperty = (description) =>
                    {
                        string value = string.Empty;
                        List<string> properties = description.Split(';').ToList();
                        for (int i = 0; i < properties.Count; i++)
                        {
                            if (properties[i].Contains("id"))
                            {
                                value = properties[i].Split(':')[1];
                                break;
                            }
                        }
                        return value;
                    };

                    // True only for a non-empty id that _imagesMap already holds, so elements that
                    // IdentifyImage did not register are skipped.
                    Func<string, OpenXmlElement, bool> isSameId = (id, element) =>
                    {
                        if (string.IsNullOrEmpty(id) || !_imagesMap.ContainsKey(id))
                        {
                            return false;
                        }
                        return true;
                    };
                    #endregion

                    // Traverse shapes in each descendants element to determine all equations.
                    for (int i = 0; i < drawings.Count; i++)
                    {
                        // On cancel each loop breaks at once; the numbering step at the end still
                        // runs over the entries filled so far.
                        if (null != worker && worker.CancellationPending)
                            break;
                        drawing = drawings[i];

                        List<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties> docProperty = drawing.Descendants<DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties>().ToList();
                        if (docProperty.Count != 0 && docProperty[0].Description != null)
                        {
                            DocumentFormat.OpenXml.Drawing.Wordprocessing.DocProperties imageProperties = docProperty[0];
                            // Only drawings whose description carries the marker text and an id
                            // key are considered.
                            if (imageProperties.Description.Value.Contains("FounderCES") && imageProperties.Description.Value.Contains("id"))
                            {
                                string id = string.Empty;
                                id = getProperty(imageProperties.Description.Value);
                                if (isSameId(id, drawing))
                                {
                                    string imageRelationId = string.Empty;
                                    string uri = string.Empty;
                                    if (_imagesMap.ContainsKey(id))
                                    {
                                        imageInfo = _imagesMap[id];
                                        imageProperty = imageInfo.imageProperty;
                                        // A page index from an earlier pass is kept; Word is asked
                                        // only when the field is empty.
                                        if (string.IsNullOrEmpty(imageInfo.pageIndex))
                                        {
                                            fillPageIndex(id);
                                        }
                                        fillDrawingSize(id);
                                        // Cleared first so that a caption left over from an
                                        // earlier scan can't trigger the early return in
                                        // regexMatch.
                                        imageInfo.picNote = string.Empty;

                                        fillImageNote(drawing);
                                        imageRelationId = getImageRelationId();
                                        uri = imageUri(imageRelationId);
                                        fillImage(uri);
                                        fillOriginalImage();
                                        ImageLayout layout;
                                        {
                                            // A drawing with a wp:anchor child floats and is
                                            // recorded as Block; one without it, i.e. a wp:inline,
                                            // is recorded as Inline.
                                            layout = drawing.Anchor == null ? ImageLayout.Inline : ImageLayout.Block;
                                        }
                                        if (layout != imageInfo.imageLayout)
                                        {
                                            imageInfo.imageLayout = layout;
                                        }

                                        // Only entries without a state get the default, so states
                                        // set by earlier processing survive a rescan.
                                        if (String.IsNullOrEmpty(imageProperty.State))
                                        {
                                            imageProperty.State = "可处理";
                                        }
                                    }

                                    nProcessValue = 80;
                                    // Maps position i of drawings.Count onto the 70 to 80 band of
                                    // the progress bar; it runs only for matched drawings.
                                    FormHandle.CalcuWorkerProgress(ref worker, i, drawings.Count, 70, nProcessValue);
                                }
                            }
                        }
                    }

                    // Traverse picture of each pictures.
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        if (null != worker && worker.CancellationPending)
                            break;

                        pictureObject = pictures[i];
                        // A VML picture is handled through its first v:shape, whose alt attribute
                        // holds the property text.
                        List<DocumentFormat.OpenXml.Vml.Shape> shapes = pictureObject.Descendants<DocumentFormat.OpenXml.Vml.Shape>().ToList();
                        if (shapes.Count != 0)
                        {
                            DocumentFormat.OpenXml.Vml.Shape picShape = shapes[0];
                            if (picShape.Alternate != null && picShape.Alternate.Value.Contains("FounderCES") && picShape.Alternate.Value.Contains("id"))
                            {
                                string id = string.Empty;
                                id = getProperty(picShape.Alternate.Value);
                                if (isSameId(id, picShape))
                                {
                                    string imageRelationId = string.Empty;
                                    string uri = string.Empty;
                                    if (_imagesMap.ContainsKey(id))
                                    {
                                        imageInfo = _imagesMap[id];
                                        imageProperty = imageInfo.imageProperty;

                                        fillImageNote(pictureObject);
                                        imageRelationId = getElementRelationId(pictureObject);
                                        uri = imageUri(imageRelationId);
                                        fillImage(uri);
                                        if (string.IsNullOrEmpty(imageInfo.pageIndex))
                                        {
                                            fillPageIndex(id);
                                        }
                                        fillImageSize(pictureObject, id);
                                        fillOriginalImage();

                                        // Unlike drawings, VML layout comes from the entry's
                                        // isInline flag rather than from the XML.
                                        if (imageInfo.isInline)
                                        {
                                            imageInfo.imageLayout = ImageLayout.Inline;
                                        }
                                        else
                                        {
                                            imageInfo.imageLayout = ImageLayout.Block;
                                        }
                                        if (String.IsNullOrEmpty(imageProperty.State))
                                        {
                                            imageProperty.State = "可处理";
                                        }
                                    }
                                    nProcessValue = 90;
                                    // Progress band 80 to 90 for VML pictures.
                                    FormHandle.CalcuWorkerProgress(ref worker, i, pictures.Count, 80, nProcessValue);
                                }
                            }
                        }
                    }

                    for (int i = 0; i < embeddedObjects.Count; i++)
                    {
                        if (null != worker && worker.CancellationPending)
                            break;

                        embeddedObject = embeddedObjects[i];
                        List<OleObject> oleObjects = embeddedObject.Descendants<OleObject>().ToList();
                        if (oleObjects.Count != 0)
                        {
                            OleObject oleObject = oleObjects[0];
                            // Only OLE objects whose ProgId lacks Equation are taken here;
                            // equation objects are the ones FormulaCheck collects, by a ProgId
                            // that starts with Equation.
                            if (oleObject.ProgId != null && !string.IsNullOrEmpty(oleObject.ProgId.Value) && !oleObject.ProgId.Value.Contains("Equation"))
                            {
                                List<DocumentFormat.OpenXml.Vml.Shape> shapes = embeddedObject.Descendants<DocumentFormat.OpenXml.Vml.Shape>().ToList();
                                if (shapes.Count != 0)
                                {
                                    Shape oleShape = shapes[0];
                                    if (oleShape.Alternate != null && oleShape.Alternate.Value.Contains("FounderCES") && oleShape.Alternate.Value.Contains("id"))
                                    {
                                        string id = string.Empty;
                                        id = getProperty(oleShape.Alternate.Value);
                                        if (isSameId(id, oleShape))
                                        {
                                            string imageRelationId = string.Empty;
                                            string uri = string.Empty;
                                            if (_imagesMap.ContainsKey(id))
                                            {
                                                imageInfo = _imagesMap[id];
                                                imageProperty = imageInfo.imageProperty;
                                                fillImageNote(embeddedObject);
                                                imageRelationId = getElementRelationId(embeddedObject);
                                                uri = imageUri(imageRelationId);
                                                fillImage(uri);
                                                if (string.IsNullOrEmpty(imageInfo.pageIndex))
                                                {
                                                    fillPageIndex(id);
                                                }
                                                fillImageSize(embeddedObject, id);
                                                fillOriginalImage();

                                                if (imageInfo.isInline)
                                                {
                                                    imageInfo.imageLayout = ImageLayout.Inline;
                                                }
                                                else
                                                {
                                                    imageInfo.imageLayout = ImageLayout.Block;
                                                }
                                                if (String.IsNullOrEmpty(imageProperty.State))
                                                {
                                                    imageProperty.State = "可处理";
                                                }
                                            }
                                            nProcessValue = 95;
                                            // Progress band 90 to 95 for embedded objects.
                                            FormHandle.CalcuWorkerProgress(ref worker, i, embeddedObjects.Count, 90, nProcessValue);
                                        }
                                    }
                                }
                            }
                        }


                    }

                    // IndexName numbers every map entry from 1 in the order ToList yields, so
                    // three entries get 1, 2 and 3; entries that no loop matched are numbered as
                    // well.
                    List<KeyValuePair<string, ImageInfo>> imageList = _imagesMap.ToList();
                    for (int i = 0; i < imageList.Count; i++)
                    {
                        _imagesMap[imageList[i].Key].imageProperty.IndexName = (i + 1).ToString();
                    }
                }
            }
            catch (System.Exception error)
            {
                // An exception stops the scan where it is; entries already updated keep their new
                // values.
                Logger.LogException(error);
            }
        }

        /// <summary>
        /// 激活图片位置
        /// </summary>
        /// <param name="Sel"></param>
        /// <param name="Cancel"></param>
        /// <returns></returns>
        private void ActivePanePositon(Selection Sel, ref bool Cancel)
        {
            // Syncs the list to a single selected inline shape in the document. When the shape's
            // alternative text carries the marker, the id is deserialised; if that id is listed
            // and not already the selected row, its row is scrolled into view, checked and
            // selected, and the shape's range is selected again.
            try
            {
                Selection selection = Sel;
                // InlineShapes is 1-based, so index 1 is the only shape when Count is 1.
                if (selection.InlineShapes != null && 1 == selection.InlineShapes.Count)
                {
                    InlineShape inlineShape = selection.InlineShapes[1];
                    ImageProperty imageProperty = null;
                    if (!string.IsNullOrEmpty(inlineShape.AlternativeText) && inlineShape.AlternativeText.Contains("FounderCES") && _imageIdColumnList.Count > 0)
                    {
                        imageProperty = new ImageProperty();
                        imageProperty.Deserialize(inlineShape.AlternativeText);
                        if (!string.IsNullOrEmpty(imageProperty.Id) && _imageIdColumnList.Contains(imageProperty.Id) && dgvImage.Rows.Count != 0)
                        {
                            if (dgvImage.CurrentCell != null && dgvImage.SelectedRows.Count > 0)
                            {
                                string id = dgvImage.SelectedRows[0].Cells["ImageId"].Value.ToString();
                                if (id.Equals(imageProperty.Id))
                                {
                                    // The grid already shows this image, so nothing changes.
                                    return;
                                }
                            }
                            _document.Application.ScreenUpdating = false;
                            // The grid is made editable only while cell 0, which the code uses as
                            // the row's check mark, is set, and it is read-only again afterwards.
                            dgvImage.ReadOnly = false;
                            if (preRow != null)
                            {
                                // The row marked on the previous call is unchecked and deselected,
                                // so only one row stays marked.
                                preRow.Cells[0].Value = false;
                                preRow.Selected = false;
                            }
                            for (int i = 0; i < dgvImage.Rows.Count; i++)
                            {
                                if (imageProperty.Id.Equals(dgvImage.Rows[i].Cells["ImageId"].Value.ToString()))
                                {
                                    ReviewCommonLogic.SetFirstDisplayedScrollingRowIndex(dgvImage, i);
                                    dgvImage.Rows[i].Cells["ImageId"].Selected = true;
                                    dgvImage.Rows[i].Selected = true;
                                    dgvImage.Rows[i].Cells[0].Value = true;
                                    // The entry is looked up in _dictIDImageInfo by the same id; a
                                    // listed id without an entry, or a shape that has been
                                    // deleted, throws and ends in the catch.
                                    _dictIDImageInfo[imageProperty.Id].inlineShape.Range.Select();
                                    preRow = dgvImage.Rows[i];
                                    break;
                                }
                            }
                            dgvImage.ReadOnly = true;
                            _document.Application.ScreenUpdating = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e);
            }
        }

        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="InlineShapes"></param>
        /// <param name="Shapes"></param>
        /// <param name="keys"></param>
        public void AddImage(Document wordDocument, InlineShapes InlineShapes, ShapeRange Shapes, List<string> keys, ref string msg)
        {
            // Registers the picture inline shapes of a selection in _dictIDImageInfo and adds
            // their ids to keys. For each one it produces originImage\abc.jpg (for id abc), either
            // by converting the image file found in the extracted package or, when that file is
            // missing or fails to convert, by copying the shape through the clipboard. msg
            // receives a summary of selected, added and failed items. Floating shapes in
            // ShapeRange are never added but are counted in that summary.
            int nShapsCount = 0;
            if (Shapes != null && Shapes.Count > 0)
            {
                nShapsCount = Shapes.Count;
            }
            int nChooseNumber = 0; //选中对象数量
            int nAddNumber = 0;      //添加图片数量
            int nFormulaCount = 0; //选中公式数量
            bool isChanged = false;
            bool isICKException = false;  //剪切板异常
            List<BrabeDex.Common.InlineShapeInfo> inlineSharesInfos = new List<InlineShapeInfo>();
            // totalCount is read before the loop and includes shapes later skipped for the limit,
            // their type or a revision.
            int totalCount = InlineShapes.Count;
            int revisionCount = 0;

            for (int i = 1; i <= InlineShapes.Count; i++)
            {
                // Adding stops once _dictIDImageInfo holds _nMaxDisplayCount entries, and the
                // remaining shapes are left out.
                if (_dictIDImageInfo.Count >= _nMaxDisplayCount)
                {
                    break;
                }
                Microsoft.Office.Interop.Word.InlineShape inlineShape = InlineShapes[i];
                // Only embedded and linked pictures are converted; every other inline type is
                // skipped.
                if (WdInlineShapeType.wdInlineShapePicture != inlineShape.Type && WdInlineShapeType.wdInlineShapeLinkedPicture != inlineShape.Type)
                {
                    // A reason is set only when the selection holds this one shape, so a mixed
                    // selection gets the summary message instead.
                    if (1 == InlineShapes.Count)
                    {
                        switch (inlineShape.Type)
                        {
                            case WdInlineShapeType.wdInlineShapeEmbeddedOLEObject:
                                msg = "当前选中对象为公式，无需识别。";
                                break;
                            default:
                                msg = "请调整图片布局为嵌入型后重试。";
                                break;
                        }
                    }

                    //使用域生成的插件似乎也是嵌入型对象，需要判断使用域公式
                    if (FormulaHelp.IsFormulaInlineShape(wordDocument, inlineShape))
                    {
                        // Inline shapes that FormulaHelp.IsFormulaInlineShape recognises as
                        // equations are counted here and subtracted from the selection total in
                        // the summary.
                        nFormulaCount++;
                    }
                    continue;
                }

                //排除在修订中图片被删后添加公式的情况
                //剪切板图片没有修订，但是有_Defualt标签，添加公式后，原图会被重新删除
                if (inlineShape.Range.Revisions.Count > 0)
                {
                    // Any deletion revision over the shape's range excludes the shape; such shapes
                    // are counted in revisionCount and left out of the summary total.
                    bool findMatchedRevision = false;
                    foreach (Microsoft.Office.Interop.Word.Revision revision in inlineShape.Range.Revisions)
                    {
                        if (revision.Type == WdRevisionType.wdRevisionDelete)
                        {
                            Logger.LogAppInfo("当前图片已经被删除，不能在修订中进行公式识别。");
                            findMatchedRevision = true;
                        }
                    }
                    if (findMatchedRevision)
                    {
                        revisionCount = revisionCount + 1;
                        continue;
                    }
                }


                // Counts shapes that passed the type and revision filters; comparing this count
                // with keys.Count gives the failures reported in the summary.
                nChooseNumber++;

                object oleFormat = inlineShape.OLEFormat;
                object description = inlineShape.Type;
                try
                {
                    //剪切板图片删除时，AlternativeText会丢失，需要将AlternativeText置空，根据剪切板图特征，用新得AlternativeTet添加
                    //设置AlternativeText属性必须选中文章中该对象。
                    ImageProperty imageProperty = null;
                    // Makes sure the shape carries an ImageProperty in its alternative text and
                    // returns that property through ref; isChanged tells whether the text was
                    // rewritten.
                    FormulaHelp.SetInlineShapeAlterText(ref inlineShape, ref imageProperty, ref isChanged);
                    if (Enumerable.Contains(_dictIDImageInfo.Keys, imageProperty.Id))
                    {
                        //剪切板图片删除，word默认不重复使用id;所以如果对象地址被更改，则需要重新添加
                        //只是如果删除后重填了，可以继续使用
                        try
                        {
                            // An id already in the list is reused only if its stored shape covers
                            // the same range and its JPEG still exists; the id then just goes into
                            // keys, with no new conversion.
                            if (_dictIDImageInfo[imageProperty.Id].inlineShape != null && _dictIDImageInfo[imageProperty.Id].inlineShape.Range.IsEqual(inlineShape.Range) && File.Exists(_dictIDImageInfo[imageProperty.Id].originalJpgPath))
                            {
                                keys.Add(imageProperty.Id);
                                continue;
                            }
                            else
                            {
                                // Otherwise the shape gets a fresh GUID id, so the old entry and
                                // this shape no longer share a key.
                                isChanged = true;
                                string id = Guid.NewGuid().ToString();
                                imageProperty = new ImageProperty(id, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                inlineShape.AlternativeText = "";
                                inlineShape.AlternativeText = imageProperty.Serialize();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Touching a stored shape that Word has deleted throws, and that case
                            // is recognised by its message text: the stale entry is removed from
                            // both maps before a new id is assigned. Any other error skips the
                            // shape.
                            if (ex.Message.Contains("对象已被删除"))
                            {
                                Logger.LogAppInfo("该对象识别结果已被删除，重新添加图片。");
                                _dictIDImageInfo.Remove(imageProperty.Id);
                                if (_imagesMap.ContainsKey(imageProperty.Id))
                                {
                                    _imagesMap.Remove(imageProperty.Id);
                                }
                                isChanged = true;
                                string id = Guid.NewGuid().ToString();
                                imageProperty = new ImageProperty(id, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                inlineShape.AlternativeText = "";
                                inlineShape.AlternativeText = imageProperty.Serialize();
                            }
                            else
                            {
                                Logger.LogException(ex);
                                continue;
                            }
                        }
                    }
                    // Target file for every route below: originImage\abc.jpg for id abc.
                    string originalJpgPath = Path.Combine(_originImageDir, imageProperty.Id + ".jpg");

                    InlineShapeInfo inlineShapeInfo = new InlineShapeInfo();

                    //wps没有data.xml，无法生成imageMap，需要到图片生成逻辑中打开文件创建，所以approperty默认不会生成
                    if (_imagesMap.ContainsKey(imageProperty.Id) && !string.IsNullOrEmpty(_imagesMap[imageProperty.Id].imagePath) && File.Exists(_imagesMap[imageProperty.Id].imagePath))
                    {
                        // jpg，jpeg，emf，wmf，png，gif，bmp，tiff，eps，svg,
                        string extension = Path.GetExtension(_imagesMap[imageProperty.Id].imagePath).ToLower();
                        // Conversion by extension is used when IdentifyImage recorded an image
                        // file that still exists; each failed conversion queues the shape for
                        // clipboard rendering instead.
                        if (extension.Equals(".jpg") || extension.Equals(".jpeg"))
                        {
                            //jpg\jpeg只需要判断大小是否需要压缩
                            File.Copy(_imagesMap[imageProperty.Id].imagePath, originalJpgPath, true);
                            int maxyPixel = 300; // 压缩像素

                            // 判断文件的大小  KB
                            if (FileManager.GetFileSize(_imagesMap[imageProperty.Id].imagePath) > 0.5)
                            {
                                //压缩文件
                                if (!ImageHelper.ZoomImageFile(_imagesMap[imageProperty.Id].imagePath, originalJpgPath, maxyPixel, ImageFormat.Jpeg))
                                {
                                    // When the resize fails the shape is queued; the plain copy
                                    // made above stays until SaveInShapeToJpg deletes and rewrites
                                    // the file.
                                    Logger.LogAppInfo(string.Format("jpg较大，压缩文件失败, id[{0}]", imageProperty.Id));
                                    inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                    inlineSharesInfos.Add(inlineShapeInfo);
                                }
                            }
                            else
                            {
                                //复制文件
                                File.Copy(_imagesMap[imageProperty.Id].imagePath, originalJpgPath, true);
                            }
                        }
                        else if (extension.Equals(".emf"))
                        {
                            // EMF and WMF files are rasterised with _scaleY as the scale argument.
                            if (!ImageHelper.EmfAndWmfToJpeg(_imagesMap[imageProperty.Id].imagePath, originalJpgPath, _scaleY))
                            {
                                Logger.LogAppInfo(string.Format("EmfAndWmfToJpeg 失败, id[{0}]", imageProperty.Id));
                                inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                inlineSharesInfos.Add(inlineShapeInfo);
                            }
                        }
                        else if (extension.Equals(".wmf"))
                        {
                            if (!ImageHelper.EmfAndWmfToJpeg(_imagesMap[imageProperty.Id].imagePath, originalJpgPath, _scaleY))
                            {
                                Logger.LogAppInfo(string.Format("EmfAndWmfToJpeg 失败, id[{0}]", imageProperty.Id));
                                inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                inlineSharesInfos.Add(inlineShapeInfo);
                            }
                        }
                        else if (extension.Equals(".png"))
                        {
                            if (!ImageHelper.PngToJpeg(_imagesMap[imageProperty.Id].imagePath, originalJpgPath))
                            {
                                Logger.LogAppInfo(string.Format("PngToJpeg 失败, id[{0}]", imageProperty.Id));
                                inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                inlineSharesInfos.Add(inlineShapeInfo);
                            }
                        }
                        else if (extension.Equals(".tiff"))
                        {
                            // Only the .tiff spelling reaches this branch; a .tif file goes to the
                            // general ImageToJpeg branch.
                            if (!ImageHelper.ConvertTiff2Jpeg(_imagesMap[imageProperty.Id].imagePath, originalJpgPath))
                            {
                                Logger.LogAppInfo(string.Format("ConvertTiff2Jpeg 失败, id[{0}]", imageProperty.Id));
                                inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                inlineSharesInfos.Add(inlineShapeInfo);
                            }
                        }
                        else if (extension.Equals(".gif"))
                        {
                            ///暂时不支持转换,需要使用word转换
                            inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                            // GIF files always take the clipboard route.
                            inlineSharesInfos.Add(inlineShapeInfo);
                        }
                        else
                        {
                            //其它图片文件转换并保存为jpg（jped），用于数学公式识别
                            if (!ImageHelper.ImageToJpeg(_imagesMap[imageProperty.Id].imagePath, originalJpgPath))
                            {
                                Logger.LogAppInfo(string.Format("ImageToJpeg 失败, id[{0}]", imageProperty.Id));
                                inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                                inlineSharesInfos.Add(inlineShapeInfo);
                            }
                        }
                    }
                    else
                    {
                        //保存图片用于数学公式识别
                        inlineShapeInfo.SetInfo(imageProperty.Id, ref inlineShape);
                        // No source file is known, for example when _imagesMap has no entry for
                        // the id, so the shape is rendered through the clipboard.
                        inlineSharesInfos.Add(inlineShapeInfo);
                    }
                    // The id goes into keys and _dictIDImageInfo together, and Add throws if the
                    // id is already present, which the catch below records as an exception.
                    FormulaImageInfo picInfo = new FormulaImageInfo();
                    picInfo.imageId = imageProperty.Id;
                    picInfo.originalJpgPath = originalJpgPath;
                    picInfo.inlineShape = inlineShape;

                    keys.Add(imageProperty.Id);
                    _dictIDImageInfo.Add(imageProperty.Id, picInfo);
                    // Progress for this phase is shown in the 0 to 60 band through btnAddImage.
                    FormulaHelp.CalcuProgress(i, InlineShapes.Count, 0, 60, ref btnAddImage);
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                    // A failure on one shape is recorded for the report below, and the loop
                    // continues with the next shape.
                    isICKException = true;
                }
            }
            //保存文档，释放缓冲区
            FormulaHelp.SaveDocument(wordDocument);

            for (int i = 0; i < inlineSharesInfos.Count; i++)
            {
                string key = inlineSharesInfos[i].id;
                try
                {
                    // The ref points into the stored FormulaImageInfo, so a shape reference
                    // replaced by the helper is kept in the entry. A failed render removes the id
                    // from keys and from the dictionary, and Reset on the queued InlineShapeInfo
                    // is called in both cases.
                    if (!SaveInShapeToJpg(ref _dictIDImageInfo[key].inlineShape, _dictIDImageInfo[key].originalJpgPath))
                    {
                        inlineSharesInfos[i].Reset(ref _dictIDImageInfo[key].inlineShape);
                        keys.Remove(key);
                        _dictIDImageInfo.Remove(key);
                    }
                    else
                    {
                        inlineSharesInfos[i].Reset(ref _dictIDImageInfo[key].inlineShape);
                    }
                }
                catch (Exception e)
                {
                    Logger.LogException(e);
                    isICKException = true;
                    keys.Remove(key);
                    _dictIDImageInfo.Remove(key);
                }
                FormulaHelp.CalcuProgress(i, inlineSharesInfos.Count, 60, 98, ref btnAddImage);
            }
            // Forced to true, so the document is saved at the end of every call.
            isChanged = true;
            // One report covers every shape that threw in either phase.
            if (isICKException)
            {
                const string logMsg = "添加图片出现异常";

                MessageData message = new MessageData(MessageType.AddFormulaImage, _document, logMsg, "公式识别-添加", "");
                MessageUtility.SendMailMethod(message, false, "");
            }

            // Selection total used in the messages: inline shapes minus those deleted in a
            // revision and those that are equations, plus floating shapes. For example, 5 inline
            // shapes (1 deleted in a revision, 1 equation) and 2 floating shapes give 5 - 1 - 1 +
            // 2 = 5.
            nAddNumber = totalCount - revisionCount - nFormulaCount + nShapsCount;
            if (nAddNumber > _nMaxDisplayCount)
            {
                // For a selection over the limit, a full dictionary (_nMaxDisplayCount) reports everything as
                // added. Otherwise the gap up to the limit is reported as failed.
                if (_dictIDImageInfo.Count == _nMaxDisplayCount)
                {
                    msg = string.Format("当前选中{0}张图片，添加成功{1}张，已达批量处理上限。", nAddNumber, _dictIDImageInfo.Count);
                }
                else
                {
                    msg = string.Format("当前选中{0}张图片，添加成功{1}张，失败{2}张，已达批量处理上限。", nAddNumber, _dictIDImageInfo.Count, _nMaxDisplayCount - _dictIDImageInfo.Count);
                }
            }
            else
            {
                if (nAddNumber > 1)
                {
                    // Every shape that passed the filters was added, and the message adds a note
                    // only when some selected objects were not inline pictures. For example, 3
                    // inline pictures and 2 floating shapes give nAddNumber 5, nChooseNumber 3 and
                    // keys 3, reported as 3 added and 2 to change to inline layout.
                    if (nChooseNumber == keys.Count)
                    {
                        //存在选中对象为1但是为非内嵌布局对象
                        if (nAddNumber != nChooseNumber || nShapsCount > 0)
                        {
                            msg = string.Format("当前选中{0}张图片，添加成功{1}张，还有{2}张非内嵌布局图片需修改后重试。", nAddNumber, keys.Count, nAddNumber - nChooseNumber);
                        }
                        else
                        {
                            msg = string.Format("当前选中{0}张图片，添加成功{1}张。", nAddNumber, keys.Count);
                        }
                    }
                    else
                    {
                        // Some conversions failed, and the failure count is nChooseNumber -
                        // keys.Count; for example 4 chosen and 3 added reports 1 failure.
                        if (nChooseNumber != nAddNumber || nShapsCount > 0)
                        {
                            msg = string.Format("当前选中{0}张图片，添加成功{1}张，失败{2}张，还有{3}张非内嵌布局图片需修改后重试。", nAddNumber, keys.Count, nChooseNumber - keys.Count, nAddNumber - nChooseNumber);
                        }
                        else
                        {
                            msg = string.Format("当前选中{0}张图片，添加成功{1}张，失败{2}张。", nAddNumber, keys.Count, nChooseNumber - keys.Count);
                        }
                    }
                }
                else
                {
                    // A single object produces no summary; zero added gives a hint unless the
                    // object was one equation or an earlier message already explains it.
                    if (0 == nAddNumber && 1 != nFormulaCount && string.IsNullOrEmpty(msg))
                    {
                        msg = string.Format("当前选中的不是图片，请选择图片区域后重试。");
                    }
                }
            }
            Logger.LogAppInfo(msg);

            if (isChanged)
            {
                FormulaHelp.SaveDocument(wordDocument);
            }
        }

        /// <summary>
        /// 保存图片数据
        /// </summary>
        /// <param name="inlineShape"></param>
        /// <param name="originalJpgPath"></param>
        public bool SaveInShapeToJpg(ref InlineShape inlineShape, string originalJpgPath)
        {
            // Deleting the old file first means a failed render leaves no stale JPEG for a later
            // File.Exists check. Returns the clipboard helper's result, or false on any exception.
            if (File.Exists(originalJpgPath))
            {
                File.Delete(originalJpgPath);
            }
            try
            {
                if (!ImageHelper.SaveWordShapeToJpgWithClipboard(ref inlineShape, originalJpgPath))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                return false;
            }
        }

        /// <summary>
        /// 公式识别调用服务器
        /// </summary>
        /// <param name="wordDocument"></param>
        /// <param name="originalJpgPath"></param>
        /// <param name="latexFile"></param>
        /// <param name="mathmlFile"></param>
        /// <param name="isLimited"></param>
        public bool Recognition(Document wordDocument, string originalJpgPath, string latexFile, string mathmlFile, ref bool isLimited)
        {
            // Sends one JPEG to the recognition service and writes the MathML and LaTeX it
            // returns. The host comes from the ReviewProperty/HttpHost setting, and the document's
            // name is passed as fileName. Up to three attempts are made. It returns true only
            // after a status 0 answer with usable data and an existing LaTeX file, and it sets
            // isLimited when the service answers with status 10038.
            string blog = BrabeDex.Common.FileSetting.GetSetting("ReviewProperty", "HttpHost");
            string interfaceUrl = "";
            interfaceUrl = "http://" + blog + "/book-review-api/api/review/formula";
            // Asks for MathML and styled LaTeX in the same call.
            string[] formats = new string[2] { "mathml", "latex_styled" };
            interfaceUrl = interfaceUrl + "?fileName=" + BrabeDex.Common.BaseClass.GetDocxRealName(_document.Name, false);
            JObject jsonData = new JObject();
            // src carries whatever FormulaHelp.Image_uri produces for the JPEG path.
            jsonData.Add(new JProperty("src", FormulaHelp.Image_uri(originalJpgPath)));
            jsonData.Add(new JProperty("formats", formats));

            try
            {
                //用作重试判断
                for (int POSTi = 0; POSTi < 3; POSTi++)
                {
                    // HttpPostRequest gets a 20000 timeout argument; an empty result waits 2
                    // seconds and moves on to the next attempt.
                    string result = BrabeDex.Common.Http.HttpPostRequest(interfaceUrl, jsonData.ToString(), "login", 20000);
                    if (!string.IsNullOrEmpty(result))
                    {
                        Logger.LogAppInfo("公式识别服务器返回参数：" + result);
                        JToken jsonObjectMain = JsonConvert.DeserializeObject(result) as JToken;


                        // The outer envelope must carry status; a missing key throws, and the
                        // catch reports it and returns false.
                        string status = jsonObjectMain["status"].ToString();
                        // Status is compared as text, so both a numeric 0 and the string "0" pass.
                        if (status.Equals("0"))
                        {
                            // data holds the actual result. Whether it arrives as a JSON string or
                            // as an object, ToString gives JSON text, which is parsed again below.
                            string errorOrResult = jsonObjectMain["data"].ToString();
                            //此处需要防御数据为null时，程序会异常返回
                            if (string.IsNullOrEmpty(errorOrResult))
                            {
                                Logger.LogAppInfo("识别接口返回data字段为空，重试...");
                                Thread.Sleep(2000);
                                continue;
                            }
                            JObject jsonObject = JsonConvert.DeserializeObject(errorOrResult) as JObject;

                            if (jsonObject.ContainsKey("error_info"))
                            {
                                Logger.LogAppInfo(string.Format("识别出现错误,{0}", jsonObject["error_info"]));
                                // image_no_content means the picture holds no formula, so retrying
                                // can't help and the method ends with false; any other error waits
                                // 2 seconds and retries.
                                if (jsonObject["error_info"].ToString().Contains("image_no_content"))
                                {
                                    Logger.LogAppInfo("该图片内没有包含公式");
                                    break;
                                }
                                else
                                {
                                    Thread.Sleep(2000);
                                    Logger.LogAppInfo("识别出现错误，重试...");
                                    continue;
                                }
                            }
                            if (jsonObject.ContainsKey("mathml"))
                            {
                                string result1 = jsonObject["mathml"].ToString();
                                // MathML is written when present, but success below depends only
                                // on the LaTeX file.
                                File.WriteAllText(mathmlFile, result1, System.Text.Encoding.UTF8);
                            }

                            if (jsonObject.ContainsKey("latex_styled") && latexFile.Length != 0)
                            {
                                // The LaTeX is stored wrapped in dollar signs, so x^{2} is written
                                // as $x^{2}$. This file is later read as TextFileTypeEnum.TeX by
                                // RecogResultToPic and LocalToClipboard.
                                string expectLaTeX = string.Format("${0}$", jsonObject["latex_styled"].ToString());
                                File.WriteAllText(latexFile, expectLaTeX, System.Text.Encoding.UTF8);
                            }

                            if (File.Exists(latexFile))
                            {
                                Logger.LogAppInfo(string.Format("生成mathml/latex文件成功:{0}, latex{1}，可信度为：latex_confidence = {2}", mathmlFile, latexFile, jsonObject["latex_confidence"]));
                                return true;
                            }
                            else
                            {
                                Logger.LogAppInfo(string.Format("生成mathml/latex文件失败:{0}", latexFile));
                                return false;
                            }
                        }
                        else
                        {
                            Logger.LogAppInfo(jsonObjectMain["message"].ToString());
                            // A message asking the user to sign in shows a login prompt, and the
                            // next attempt follows without waiting.
                            if (jsonObjectMain["message"].ToString().Contains("请登录"))
                            {
                                MessageBoxEx.Show("登录信息失效，请重新登录。", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                            // Status 10038 shows the service's message, sets isLimited so the
                            // caller stops its batch, and ends the attempts.
                            if (status.Equals("10038"))
                            {
                                MessageBoxEx.Show(jsonObjectMain["message"].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                isLimited = true;
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }
                    }
                    else
                    {
                        Logger.LogAppInfo("识别接口返回空字串或超时，重试...");
                        Thread.Sleep(2000);
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends all attempts at once; it is logged and reported together with
                // the endpoint through MessageUtility, and the method returns false.
                Logger.LogException(ex);
                string msg = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.HttpRequest, wordDocument, msg, "公式识别", interfaceUrl);
                MessageUtility.SendMailMethod(message, false, "");
                Logger.LogAppInfo("公式识别接口异常，请检查服务器地址或联系客服人员。\r\n联系电话：010-00000000");
            }
            // Reached when all three attempts fail, after a no-content answer, after status 10038,
            // or after an exception.
            return false;
        }

        /// <summary>
        /// 将识别结果转换为图片
        /// </summary>
        /// <param name="inputtxtPath"></param>
        /// <param name="outputimageResultPath"></param>
        /// <param name="txtType"></param>
        /// <returns></returns>
        public bool RecogResultToPic(string inputtxtPath, string outputimageResultPath, TextFileTypeEnum txtType)
        {
            // Renders a recognition text file (LaTeX or MathML, as txtType says) into an image
            // whose format follows the output extension. GIF, WMF and EPS are written directly by
            // MathTypeManager. PNG and JPG go through a WMF beside the output, so
            // resultImage\a.jpg is first written as resultImage\a.wmf and then converted with
            // _scaleY. Any other extension returns false.
            bool isTurnInto = false;
            if (!File.Exists(inputtxtPath))
            {
                Logger.LogAppInfo("转换文件不存在：" + inputtxtPath);
                // A missing input returns false before anything is deleted.
                return false;
            }
            // The old output is removed so a failed render can't leave the previous image in
            // place; if the delete fails, it is only logged.
            if (File.Exists(outputimageResultPath))
            {
                try
                {
                    File.Delete(outputimageResultPath);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            }
            string extension = Path.GetExtension(outputimageResultPath);
            try
            {
                // Editor processes are killed before every render, using the variant for the
                // current host application.
                MathTypeHelper.KillMathType(WordProccess.IsWPSApplication(_document.Application));
                MathTypeManager mathTypeManager = new MathTypeManager();
                switch (extension.ToLower())
                {
                    case ".gif":
                        isTurnInto = mathTypeManager.LocalToFile(txtType, FileTypeEnum.GIF, inputtxtPath, outputimageResultPath);
                        break;
                    case ".wmf":
                        isTurnInto = mathTypeManager.LocalToFile(txtType, FileTypeEnum.WMF, inputtxtPath, outputimageResultPath);
                        break;
                    case ".eps":
                        isTurnInto = mathTypeManager.LocalToFile(txtType, FileTypeEnum.EPS, inputtxtPath, outputimageResultPath);
                        break;
                    case ".png":
                        string pngWmfPath = Path.ChangeExtension(outputimageResultPath, ".wmf");
                        isTurnInto = mathTypeManager.LocalToFile(txtType, FileTypeEnum.WMF, inputtxtPath, pngWmfPath);
                        if (isTurnInto)
                        {
                            isTurnInto = ImageHelper.EmfAndWmfToPng(pngWmfPath, outputimageResultPath, _scaleY);
                        }
                        break;
                    case ".jpg":
                        string jpgWmfPath = Path.ChangeExtension(outputimageResultPath, ".wmf");
                        isTurnInto = mathTypeManager.LocalToFile(txtType, FileTypeEnum.WMF, inputtxtPath, jpgWmfPath);
                        if (isTurnInto)
                        {
                            isTurnInto = ImageHelper.EmfAndWmfToJpeg(jpgWmfPath, outputimageResultPath, _scaleY);
                        }
                        break;
                    default:
                        isTurnInto = false;
                        break;
                }
                return isTurnInto;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                // After a failure for PNG output, a .gif file beside the target is removed if one
                // exists.
                if (extension.ToLower().Equals(".png"))
                {
                    string gifPath = Path.ChangeExtension(outputimageResultPath, ".gif");
                    if (File.Exists(gifPath))
                    {
                        try
                        {
                            File.Delete(gifPath);
                        }
                        catch (Exception exception)
                        {
                            Logger.LogException(exception);
                        }
                    }
                }
                return false;
            }
            finally
            {
                GC.Collect();
            }
        }

        #endregion  main event

        /// <summary>
        /// 预览图片数据
        /// </summary>
        /// <param name="imageResultPath"></param>
        /// <param name="displayType">图片显示类型："0"代表本地图片资源"_default"; 1:代表显示imageResultPath真实图片;2:"公式内容无法识别"资源;3:"识别结果转化失败"资源;4代表显示imageResultPath真实图片,"公式与编辑状态不一致"资源</param>
        /// <returns></returns>
        private byte[] ReadImage(string imageResultPath, ImageDisplayType displayType = ImageDisplayType.BigRealImg)
        {
            // Produces the bytes stored in the grid's image columns. The DefaultImg,
            // RecogniteImgFail, TurnPngImgFail and OriginIsUpdatedDiff types always return their
            // built-in picture, whatever the path. For any other type, an empty or null path gives
            // the default picture, and otherwise the file is read; a path to a missing file makes
            // File.ReadAllBytes throw to the caller.
            if (displayType == ImageDisplayType.DefaultImg)
            {
                return ImageHelper.ImageToBytes(Properties.Resources._default);
            }
            if (ImageDisplayType.RecogniteImgFail == displayType)
            {
                return ImageHelper.ImageToBytes(Properties.Resources.公示内容无法识别);
            }
            if (ImageDisplayType.TurnPngImgFail == displayType)
            {
                return ImageHelper.ImageToBytes(Properties.Resources.识别结果转化失败);
            }

            if (ImageDisplayType.OriginIsUpdatedDiff == displayType)
            {
                return ImageHelper.ImageToBytes(Properties.Resources.公式与编辑状态不一致);
            }

            if (imageResultPath == null || imageResultPath.Equals(string.Empty))
            {
                return ImageHelper.ImageToBytes(Properties.Resources._default);
            }

            byte[] imgOriginInfo = File.ReadAllBytes(imageResultPath);
            // 创建二进制文件流
            MemoryStream ms = new MemoryStream(imgOriginInfo);
            return ms.ToArray();
        }

        /// <summary>
        /// 预览图片数据
        /// </summary>
        /// <param name="imageResultPath"></param>
        /// <param name="displayType">图片显示类型："0"代表本地图片资源"_default"; 1:代表显示imageResultPath真实图片;2:"公式内容无法识别"资源;3:"识别结果转化失败"资源;4代表显示imageResultPath真实图片,"公式与编辑状态不一致"资源</param>
        /// <returns></returns>
        private Image ReadImageForPictBox(string imageResultPath, ImageDisplayType displayType = ImageDisplayType.BigRealImg)
        {
            // Makes the same choice as ReadImage but returns Image objects for the editor form's
            // picture boxes.
            if (displayType == ImageDisplayType.DefaultImg)
            {
                return Properties.Resources._default;
            }
            if (ImageDisplayType.RecogniteImgFail == displayType)
            {
                return Properties.Resources.公示内容无法识别;
            }
            if (ImageDisplayType.TurnPngImgFail == displayType)
            {
                return Properties.Resources.识别结果转化失败;
            }

            if (ImageDisplayType.OriginIsUpdatedDiff == displayType)
            {
                return Properties.Resources.公式与编辑状态不一致;
            }

            if (imageResultPath == null || imageResultPath.Equals(string.Empty))
            {
                return Properties.Resources._default;
            }

            byte[] imgOriginInfo = File.ReadAllBytes(imageResultPath);
            // 创建二进制文件流
            MemoryStream ms = new MemoryStream(imgOriginInfo);
            // The MemoryStream is left open because Image.FromStream needs its stream for the
            // whole lifetime of the image.
            Image imgOrign = Image.FromStream(ms); // 缩略图Image对象

            return imgOrign;
        }

        #region 截屏

        private void btnScreenCaptrue_Click(object sender, EventArgs e)
        {
            try
            {
                // Starts the screen capture helper from the folder of this assembly and logs what
                // it writes to standard output.
                Process p = new Process();

                // CodeBase is a file URI; taking UriBuilder.Path and unescaping it turns the URI
                // back into a path, so folders whose names contain spaces (%20 in the URI) resolve
                // correctly.
                string currentExecDir = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(currentExecDir);
                string curTaskPath = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));

                p.StartInfo.FileName = Path.Combine(curTaskPath, "screenCaptrue.exe");
                p.StartInfo.Arguments = ""; //argument
                p.StartInfo.RedirectStandardOutput = true;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.UseShellExecute = false;
                p.Start();

                // ReadToEnd blocks the UI thread until the helper closes its output.
                Logger.LogAppInfo(p.StandardOutput.ReadToEnd());

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #endregion

        #region LayoutEventHandle

        /// <summary>
        /// 添加公式触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddImage_Click(object sender, EventArgs e)
        {
            // Adds the current selection to the list. The limit is checked first, so a full list
            // shows a message before anything in the document changes. The prompt, button state,
            // labels and saved XML are all handled in finally, which also runs on the early
            // returns below.
            if (_dictIDImageInfo.Count >= _nMaxDisplayCount)
            {
                MessageBoxEx.Show("公式识别功能批量处理图片上限为500张，请先对目前已添加的图片进行处理。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string msg = string.Empty;
            WordState wordState = new WordState(this._pluginApplication.CesApplication.Application);
            wordState.SaveInitState();
            _document.Application.ScreenUpdating = false;
            try
            {
                Logger.LogAppInfo("btnAddImage_Click enter");
                btnAddImage.Enabled = false;
                Selection selection = _pluginApplication.CesApplication.Application.Selection;
                // Runs before InlineShapes is read and receives the selection by ref, so AddImage
                // sees the selection as it is afterwards.
                FormulaHelp.DeletePictFieldInSelection(ref btnAddImage, ref selection, _document);
                List<string> keys = new List<string>();
                if (selection.InlineShapes != null && selection.InlineShapes.Count != 0)
                {
                    int prevshapsnum = selection.InlineShapes.Count;
                    try
                    {
                        // selection.ShapeRange is evaluated as an argument. When the call fails
                        // with an exception whose message contains the command-failed text, it is
                        // repeated with null, and floating shapes then count as zero.
                        AddImage(_document, selection.InlineShapes, selection.ShapeRange, keys, ref msg);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.LogException(ex);
                        if (ex.Message.Contains("命令失败"))
                        {
                            AddImage(_document, selection.InlineShapes, null, keys, ref msg);
                        }
                    }
                    //插入自动编号等对象时，如果使用ShapeRange，则会导致对象宽高为0岁图片完全覆顶，
                    //此时重新选中插入的图片且选中范围为1时，才在该逻辑里面添加图片信息
                    if (1 == prevshapsnum && keys.Count == 0)
                    {
                        _document.Application.ScreenUpdating = true;
                        return;
                    }
                }
                else if (selection.ShapeRange != null)
                {
                    // Only floating shapes are selected: a message explains that they must be
                    // inline, and nothing is added.
                    if (1 == selection.ShapeRange.Count)
                    {
                        msg = string.Format("请调整图片布局为嵌入型后重试。");
                    }
                    else if (selection.ShapeRange.Count > 1)
                    {
                        msg = string.Format("当前选中{0}张图片，均为非内嵌布局，需修改后重试。", selection.ShapeRange.Count);
                    }
                    else
                    {
                        msg = string.Format("当前选中的不是图片，请选择图片区域后重试。");
                    }
                    return;
                }
                else
                {
                    msg = string.Format("当前选中的不是图片，请选择图片区域后重试。");
                    _document.Application.ScreenUpdating = true;
                    return;
                }

                // The table is bound before rows are added, so each new row appears at once.
                dgvImage.DataSource = _dtMode.DefaultView;
                bool changed = false;
                foreach (string key in keys)
                {
                    // Ids already listed, such as reused ones, don't get a second row.
                    if (!_imageIdColumnList.Contains(key))
                    {
                        DataRow row = _dtMode.NewRow();

                        row["ImageId"] = key;
                        row["OriginImage"] = ReadImage(_dictIDImageInfo[key].originalJpgPath);
                        // New rows start with the default result picture, since nothing has been
                        // recognised yet.
                        row["RecognitResult"] = ReadImage(string.Empty);

                        _dtMode.Rows.Add(row);
                        _imageIdColumnList.Add(key);
                        changed = true;
                    }
                    dgvImage.Update();
                }

                // When rows were added, the last row, which is the newest, becomes the checked
                // selection; with no new row and a single key, the existing row for that key is
                // located instead.
                if (changed)
                {
                    //该步骤会触发attachdataModel功能
                    SetLastRowSelect();
                }
                else if (1 == keys.Count)
                {
                    bool Cancel = false;
                    //当是激活文档中的图片时，导航窗口自动定位到该图片
                    //所以批量添加无需执行该方法
                    ActivePanePositon(selection, ref Cancel);
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                string errorDetails = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.AddFormulaImage, _document, errorDetails, "公式识别-添加", "");
                MessageUtility.SendMailMethod(message, false, "");
            }
            finally
            {
                btnAddImage.Text = "添加";
                btnAddImage.Enabled = true;
                btnAddImage.Update();
                Logger.LogAppInfo("btnAddImage_Click exit");
                // msg, set by AddImage or by the branches above, is shown once here, after the
                // button is restored.
                if (!string.IsNullOrEmpty(msg))
                {
                    MessageBoxEx.Show(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ShowResultMessage();
                _document.Application.ScreenUpdating = true;
                wordState.InitState();

                ///发送数据包     
                RecognResult_Save(_document);
            }
        }

        /// <summary>
        /// 重置触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            // Removes the checked rows and their entries from the panel only, leaving the document
            // unchanged, then saves the reduced list into the document.
            ModifyOrClear(false);
            RecognResult_Save(_document);
        }

        /// <summary>
        /// 修改触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // The button is disabled while ModifyOrClear runs and its caption is reset afterwards,
            // because the progress helper writes into it.
            btnModify.Enabled = false;
            ModifyOrClear(true);
            btnModify.Enabled = true;
            btnModify.Text = "更新";
            btnModify.Update();
            ///发送数据包     
            RecognResult_Save(_document);
        }

        /// <summary>
        /// 公式识别触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecognition_Click(object sender, EventArgs e)
        {
            // Sends every checked row, except those marked OriginIsUpdatedDiff, to the recognition
            // service and renders the returned LaTeX into resultImage\abc.jpg for id abc, updating
            // that row's result cell. The editor server is restarted and the HTTP environment
            // checked first; finally always re-enables the button, refreshes button states and
            // saves the list.
            try
            {
                //1、杀掉后台进程，重新启动accessVBA触发器
                MathTypeHelper.KillMathTypeServer(true);
                // The connection check runs after the server process has been killed. An exception
                // here aborts the run with a message chosen by its text: the bad-image-format load
                // message gets the repair hint, and anything else gets the support hint.
                try
                {
                    MathTypeManager mathTypeManager = new MathTypeManager();
                    //判断accessVBA触发器状态
                    mathTypeManager.IsConnect();
                }
                catch (Exception ex)
                {
                    if (ex.Message.Contains("试图加载格式不正确的程序"))
                    {
                        MessageBoxEx.Show("检测到您的mathtype环境异常，请使用桌面的校对助手快捷方式进行公式识别或运行校对助手修复工具进行修复。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBoxEx.Show("检测到mathtype环境异常，请联系客服人员。\r\n联系电话：010-00000000", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    Logger.LogException(ex);
                    return;
                }

                //2、判断两个http接口连通性及数据库sql执行可用性
                if (!LoginReview.JudgeHttpEnvironment())
                {
                    // Returning inside try still runs finally, so the button is reset and the list
                    // is saved.
                    return;
                }

                btnRecognition.Enabled = false;
                int checkCount = 0;
                List<int> checkRow = new List<int>();
                // Checked rows are collected first, so writing result cells in the loop below
                // can't change which rows are processed.
                for (int z = 0, Count = dgvImage.RowCount; z < Count; z++)
                {
                    string temp = dgvImage.Rows[z].Cells[0].EditedFormattedValue.ToString();
                    if (string.Equals(temp, "true", StringComparison.CurrentCultureIgnoreCase))
                    {
                        checkCount++;
                        checkRow.Add(z);
                    }
                }

                int complateCount = 0;

                for (int i = 0; i < checkCount; i++)
                {
                    string checkImageId = dgvImage.Rows[checkRow[i]].Cells["ImageId"].Value.ToString();
                    {
                        // Rows that the consistency check marked OriginIsUpdatedDiff already have
                        // a result; they are skipped and don't count toward progress.
                        if (_dictIDImageInfo[checkImageId].ResultdisplayType != ImageDisplayType.OriginIsUpdatedDiff)
                        {
                            // An entry whose source JPEG is missing is skipped without a message.
                            if (!File.Exists(_dictIDImageInfo[checkImageId].originalJpgPath))
                            {
                                continue;
                            }
                            string imageResultPath = Path.Combine(_resultImageDir, checkImageId + ".jpg");
                            string resultMathml = Path.Combine(_resultDir, checkImageId + "_mathml.xml");
                            _dictIDImageInfo[checkImageId].imagemathxml = resultMathml;
                            string resultLaTeX = Path.Combine(_resultDir, checkImageId + "_Latex.xml");
                            _dictIDImageInfo[checkImageId].imageLatex = resultLaTeX;
                            // The display type is reset before the service call so that each
                            // failure branch below can set its own type.
                            _dictIDImageInfo[checkImageId].ResultdisplayType = ImageDisplayType.BigRealImg;
                            Logger.LogAppInfo(string.Format("\toriginalImage:[{0}]\n\tmathxml:[{1}]\n\tlatex:[{2}]\n\tresult:[{3}]",
                                _dictIDImageInfo[checkImageId].originalJpgPath, _dictIDImageInfo[checkImageId].imagemathxml, _dictIDImageInfo[checkImageId].imageLatex, imageResultPath));

                            Stopwatch stopwatch = new Stopwatch();
                            stopwatch.Start();
                            Logger.LogAppInfo("开始公式识别");
                            bool isLimited = false;
                            bool recognize = Recognition(_document, _dictIDImageInfo[checkImageId].originalJpgPath, mathmlFile: resultMathml, latexFile: resultLaTeX, isLimited: ref isLimited);
                            stopwatch.Stop();
                            Logger.LogAppInfo(string.Format("公式识别完毕,用时{0}s",
                                stopwatch.Elapsed.TotalSeconds));
                            // The service limit stops the whole batch; the current row keeps the
                            // BigRealImg type set above, and later rows are not touched.
                            if (isLimited)
                            {
                                break;
                            }

                            stopwatch.Reset();
                            stopwatch.Start();
                            ///从picDisplayType添加对象为0开始计算直接显示，故无论识别是否成功，均执行切换显示
                            Logger.LogAppInfo(string.Format("MathType转换latex到png"));
                            // The LaTeX file is the input here; with a .jpg target,
                            // RecogResultToPic goes through a WMF.
                            if (recognize &&
                                RecogResultToPic(_dictIDImageInfo[checkImageId].imageLatex, imageResultPath, TextFileTypeEnum.TeX))
                            {
                                // Marks LaTeX as the result source, which editing and updating
                                // then use instead of the MathML file.
                                _dictIDImageInfo[checkImageId].isResultMathML = false;
                                _dictIDImageInfo[checkImageId].imageResultPath = imageResultPath;
                                dgvImage.Rows[checkRow[i]].Cells["RecognitResult"].Value = ReadImage(_dictIDImageInfo[checkImageId].imageResultPath);
                                stopwatch.Stop();
                                Logger.LogAppInfo(string.Format("MathType转换完毕,用时{0}s",
                                    stopwatch.Elapsed.TotalSeconds));
                            }
                            else
                            {
                                stopwatch.Stop();
                                //识别了立马发生转换异常，可能是mathType点坏了，杀掉进程重试
                                if (recognize)
                                {
                                    MathTypeHelper.KillMathTypeServer(true);
                                    if (RecogResultToPic(_dictIDImageInfo[checkImageId].imageLatex, imageResultPath, TextFileTypeEnum.TeX))
                                    {
                                        _dictIDImageInfo[checkImageId].imageResultPath = imageResultPath;
                                        dgvImage.Rows[checkRow[i]].Cells["RecognitResult"].Value = ReadImage(_dictIDImageInfo[checkImageId].imageResultPath);
                                        stopwatch.Stop();
                                        Logger.LogAppInfo(string.Format("MathType转换完毕,用时{0}s",
                                            stopwatch.Elapsed.TotalSeconds));
                                    }
                                    else
                                    {
                                        _dictIDImageInfo[checkImageId].ResultdisplayType = ImageDisplayType.TurnPngImgFail;
                                        dgvImage.Rows[checkRow[i]].Cells["RecognitResult"].Value = ReadImage(_dictIDImageInfo[checkImageId].imageResultPath, _dictIDImageInfo[checkImageId].ResultdisplayType);
                                        Logger.LogAppInfo(string.Format("公式识别成功，转换图片显示失败{0} latex转换png失败,用时{1}s",
                                            _dictIDImageInfo[checkImageId].imageLatex, stopwatch.Elapsed.TotalSeconds));

                                        // Counts every entry now marked TurnPngImgFail, including
                                        // entries from earlier runs; at 5 or more (for example 4
                                        // earlier failures plus this one) the user is told to
                                        // activate the editor and the batch stops.
                                        int curFaileNum = _dictIDImageInfo.Keys.Where(p => _dictIDImageInfo[p].ResultdisplayType == ImageDisplayType.TurnPngImgFail).ToList().Count;
                                        if (curFaileNum >= 5)
                                        {
                                            MessageBoxEx.Show(string.Format("检测到您的MathType编辑器未激活，为避免公式识别结果转换失败，请激活MathType。"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // Nothing was recognised, so the row shows the built-in
                                    // failure picture.
                                    _dictIDImageInfo[checkImageId].ResultdisplayType = ImageDisplayType.RecogniteImgFail;
                                    dgvImage.Rows[checkRow[i]].Cells["RecognitResult"].Value = ReadImage(_dictIDImageInfo[checkImageId].imageResultPath, _dictIDImageInfo[checkImageId].ResultdisplayType);
                                    Logger.LogAppInfo(string.Format("公式识别失败"));
                                }
                            }
                            complateCount++;
                            // Progress counts only rows that were actually sent to the service.
                            FormulaHelp.CalcuProgress(complateCount, checkCount, ref btnRecognition);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                string msg = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.SaveDocument, _document, msg, "公式识别-识别", "");
                MessageUtility.SendMailMethod(message, false, "");
            }
            finally
            {
                btnRecognition.Enabled = true;
                btnRecognition.Text = "识别";
                btnRecognition.Update();
                // ShowResultMessage refreshes the button states from the new display types before
                // the list is saved.
                ShowResultMessage();
                RecognResult_Save(_document);
            }
        }

        /// <summary>
        /// 公式一致性检查触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFormulaCheck_Click(object sender, EventArgs e)
        {
            try
            {
                // Counters are reset because GetCheckNum adds to them. A new worker is created for
                // each check, run behind the modal ProcessForm and then disposed; CreateDgv
                // reloads the list afterwards, so entries added by FormulaCheck appear under the
                // current filter.
                _formulaCheckNum.Reset();
                btnFormulaCheck.Enabled = false;
                _backgroundFormulaCheck = new System.ComponentModel.BackgroundWorker();
                _backgroundFormulaCheck.WorkerReportsProgress = true;
                _backgroundFormulaCheck.WorkerSupportsCancellation = true;
                _backgroundFormulaCheck.DoWork +=
                    new System.ComponentModel.DoWorkEventHandler(backgroundFormulaCheck_DoWork);
                _backgroundFormulaCheck.RunWorkerCompleted +=
                    new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundFormulaCheck_RunWorkerCompleted);
                ProcessForm form = new ProcessForm(_backgroundFormulaCheck);
                form.Note = "是否取消当前公式一致性检查？";
                form.Text = "公式一致性检查中......";
                form.FormTitle = "公式一致性检查中......";
                _backgroundFormulaCheck.RunWorkerAsync();
                form.ShowDialog();
                _backgroundFormulaCheck.Dispose();
                _backgroundFormulaCheck = null;

                CreateDgv();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                string msg = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.ChecknessForEquation, _document, msg, "公式识别-一致性检查", "");
                MessageUtility.SendMailMethod(message, false, "");
            }
            finally
            {
                // The summary and the save run even when the check fails or is cancelled.
                GetCheckNum();
                btnFormulaCheck.Enabled = true;
                btnFormulaCheck.Text = "一致性检查";
                btnFormulaCheck.Update();
                ///发送数据包     
                RecognResult_Save(_document);
                GC.Collect();
            }
        }

        /// <summary>
        /// 检验公式遍历公式
        /// </summary>
        private void GetCheckNum()
        {
            // Counts entries flagged isFormulaCheck that have not been replaced yet: checkCount
            // for all of them, recogCount for those still showing the default picture, and
            // updateCount for those with OriginIsUpdatedDiff or BigRealImg. The whole dictionary
            // is scanned, so entries kept from earlier checks are counted too.
            foreach (KeyValuePair<string, FormulaImageInfo> result in _dictIDImageInfo)
            {
                if (result.Value.isFormulaCheck && !result.Value.isFormula)
                {
                    _formulaCheckNum.checkCount++;
                    if (result.Value.ResultdisplayType == ImageDisplayType.DefaultImg)
                    {
                        _formulaCheckNum.recogCount++;
                    }
                    else if (ImageDisplayType.OriginIsUpdatedDiff == result.Value.ResultdisplayType)
                    {
                        _formulaCheckNum.updateCount = _formulaCheckNum.updateCount + 1;
                    }
                    else if (ImageDisplayType.BigRealImg == result.Value.ResultdisplayType)
                    {
                        _formulaCheckNum.updateCount = _formulaCheckNum.updateCount + 1;
                    }
                }

            }
            // When FormulaCheck stopped on an editor failure and nothing was counted, it has
            // already shown its own message.
            if (_isMathTypeError && _formulaCheckNum.checkCount == 0)
            {
                return;
            }

            // totalCount is the number of equation objects FormulaCheck matched. For example, 10
            // checked with 3 mismatches, of which 2 are updatable and 1 needs review, shows the
            // first message.
            if (_formulaCheckNum.totalCount > 0)
            {
                if (_formulaCheckNum.recogCount > 0)
                {
                    if (_formulaCheckNum.updateCount > 0)
                    {
                        MessageBoxEx.Show(string.Format("共检查公式{0}个，不一致共{1}个," + " 其中{2}个可直接更新，{3}个需人工确认。", _formulaCheckNum.totalCount, _formulaCheckNum.checkCount, _formulaCheckNum.updateCount, _formulaCheckNum.recogCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBoxEx.Show(string.Format("共检查公式{0}个，不一致共{1}个," + " 均需要人工确认。", _formulaCheckNum.totalCount, _formulaCheckNum.checkCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (_formulaCheckNum.checkCount > 0)
                {
                    MessageBoxEx.Show(string.Format("共检查公式{0}个，不一致共{1}个," + " 均可直接更新。", _formulaCheckNum.totalCount, _formulaCheckNum.checkCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBoxEx.Show(string.Format("共检查公式{0}个，没有发现不一致。", _formulaCheckNum.totalCount), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                MessageBoxEx.Show("未检测到公式，请确认文章内包含公式。", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void dgvImage_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 is the header row.
                if (e.RowIndex < 0)
                {
                    return;
                }

                // Works on CurrentRow rather than on e.RowIndex, and takes the id from cell 1.
                int k = dgvImage.CurrentRow.Index;
                dgvImage.Rows[k].Selected = true;
                dgvImage.Rows[k].Cells[0].Value = dgvImage.Rows[k].Selected;
                // The id must be a key of _dictIDImageInfo; otherwise the lookups below throw and
                // the error is only logged.
                _curImageId = dgvImage.Rows[k].Cells[1].Value.ToString();

                // Only one editor window is kept; opening another disposes the previous one.
                if (_form != null)
                {
                    _form.Dispose();
                }
                _form = new FormulaIntermForm();

                // The editor receives the MathML file or the LaTeX file, whichever isResultMathML
                // names as the result source, together with whether the entry is still a picture.
                if (_dictIDImageInfo[_curImageId].isResultMathML)
                {
                    _form.SetDocument(_document, _dictIDImageInfo[_curImageId].imagemathxml, !_dictIDImageInfo[_curImageId].isFormula, true);
                }
                else
                {
                    _form.SetDocument(_document, _dictIDImageInfo[_curImageId].imageLatex, !_dictIDImageInfo[_curImageId].isFormula, false);
                }
                _form.SetImage(ReadImageForPictBox(_dictIDImageInfo[_curImageId].originalJpgPath), ReadImageForPictBox(_dictIDImageInfo[_curImageId].imageResultPath, _dictIDImageInfo[_curImageId].ResultdisplayType));
                // Inserting from the editor goes to DoInsertMathTypeFromClipBoard in interactive
                // mode, using the _curImageId set above.
                _form.InsertMTEvent += this.InsertMathTypeFromClipBoard;
                // Shown non-modally, so the pane stays usable while the editor is open.
                _form.Show();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 数据列双击选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvImage_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks are ignored here.
            if (e.RowIndex < 0)
            {
                return;
            }

            try
            {
                // 让check状态与选中状态一致
                int k = dgvImage.CurrentRow.Index;
                // A click outside column 0 makes every row's check mark follow its selection
                // state, so rows selected with Ctrl or Shift become checked; a click on column 0
                // toggles that row's check mark and selection together.
                if (e.ColumnIndex != 0)
                {
                    for (int i = 0; i < dgvImage.Rows.Count; i++)
                    {
                        dgvImage.Rows[i].Cells[0].Value = dgvImage.Rows[i].Selected;
                    }
                }
                else
                {
                    bool chkState = false;
                    // EditedFormattedValue is read because Value may not yet hold a pending edit.
                    string temp = dgvImage.Rows[k].Cells[0].EditedFormattedValue.ToString();
                    if (string.Equals(temp, "true", StringComparison.CurrentCultureIgnoreCase))
                    {
                        chkState = true;
                    }
                    dgvImage.Rows[k].Cells[0].Value = !chkState;
                    dgvImage.Rows[k].Selected = !chkState;
                }

                // The clicked entry becomes current; the document selection then moves to its
                // shape, and the buttons and label are refreshed.
                _curImageId = dgvImage.Rows[k].Cells[1].Value.ToString();
                //文档没打开或其他原因无法获取该对象，给予用户提示，并不作其他操作
                ActiveImagePosition(_curImageId);
                ShowResultMessage();
                CheckButtonName();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 激活公式选定为对象
        /// </summary>
        /// <param name="imageId"></param>
        /// <returns></returns>
        private bool ActiveImagePosition(string imageId)
        {
            // Selects the entry's shape in the document and enables or disables Modify and
            // Recognition according to whether the entry is already an equation. Returns true only
            // when the shape was selected.
            bool isSuccss = false;
            try
            {
                if (_dictIDImageInfo[imageId].isFormula)
                {
                    btnModify.Enabled = false;
                    btnRecognition.Enabled = false;
                }
                else
                {
                    btnModify.Enabled = true;
                    btnRecognition.Enabled = true;
                }
                // An entry without a shape reference, such as one rebuilt from the saved XML,
                // can't be located in the document.
                if (_dictIDImageInfo[imageId].inlineShape == null)
                {
                    MessageBoxEx.Show("未定位到图片或公式，请重新添加", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return isSuccss;
                }
                //若该ID为WPS计算标签，检查该对象是否被删除
                if (WordProccess.IsWPSApplication(_document.Application))
                {
                    // Under the alternate host a live inline shape spans exactly one character, so
                    // Start must equal End - 1 (for example 120 and 121); any other range is
                    // treated as a deleted picture.
                    if (_dictIDImageInfo[imageId].inlineShape.Range.Start != _dictIDImageInfo[imageId].inlineShape.Range.End - 1)
                    {
                        MessageBoxEx.Show("原图已被删除，请重新添加", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return isSuccss;
                    }
                    _dictIDImageInfo[imageId].inlineShape.Range.Select();
                }
                else
                {
                    // In Word the shape itself is selected.
                    _dictIDImageInfo[imageId].inlineShape.Select();
                }
                isSuccss = true;
            }
            catch (Exception e)
            {
                Logger.LogException(e);
                // A stale COM reference to a deleted shape is recognised by its message text.
                if (e.Message.Contains("对象已被删除"))
                {
                    MessageBoxEx.Show("原图已被删除，请重新添加", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                this.Update();
            }

            return isSuccss;
        }

        private void InsertMathTypeFromClipBoard()
        {
            // Handler for the editor's InsertMTEvent; it passes true so failures are shown to the
            // user and the grid row is updated here.
            DoInsertMathTypeFromClipBoard(true);
        }

        /// <summary>
        /// 插入MathType公式
        /// </summary>
        /// <returns></returns>
        private bool DoInsertMathTypeFromClipBoard(bool bmode)
        {
            // Replaces the picture of _curImageId with the equation object on the clipboard. bmode
            // true is a single interactive insert that reports errors and updates its grid row;
            // false is the batch mode of ModifyOrClear, which backs out when the picture can't be
            // deleted and leaves grid changes to its caller. Returns true only when the new object
            // has taken the picture's place.
            try
            {
                // Only a metafile picture on the clipboard is accepted; anything else returns
                // false without touching the document.
                if (Clipboard.ContainsData(DataFormats.MetafilePict))
                {
                    if (!ActiveImagePosition(_curImageId))
                    {
                        return false;
                    }
                    // Two spaces go in before the picture to give the paste a place of its own.
                    // Previous(1) uses unit 1, wdCharacter, so startRange is the space next to the
                    // picture, and collapsing it to its start puts the paste between the two
                    // spaces.
                    _dictIDImageInfo[_curImageId].inlineShape.Range.InsertBefore(" ");
                    _dictIDImageInfo[_curImageId].inlineShape.Range.InsertBefore(" ");
                    Microsoft.Office.Interop.Word.Range startRange = _dictIDImageInfo[_curImageId].inlineShape.Range.Previous(1, System.Reflection.Missing.Value);
                    startRange.Collapse(WdCollapseDirection.wdCollapseStart);
                    //3.Paste
                    if (WordProccess.IsWPSApplication(_document.Application) || _dictIDImageInfo[_curImageId].inlineShape.Range.Fields != null && _dictIDImageInfo[_curImageId].inlineShape.Range.Fields.Count > 0)
                    {
                        // Under the alternate host, or when the picture's range holds fields, the
                        // paste goes through the Selection; otherwise it goes straight into the
                        // range.
                        startRange.Select();
                        _document.Application.Selection.Paste();
                    }
                    else
                    {
                        startRange.Paste();
                    }
                    //4.删除剪切板图片
                    Microsoft.Office.Interop.Word.Range endRange = _dictIDImageInfo[_curImageId].inlineShape.Range.Previous(2, System.Reflection.Missing.Value);
                    //删除OLE对象
                    if (endRange.InlineShapes.Count == 0)
                    {
                        //EndRange中未找到shape，若startRange中找到，则取相同范围的对象
                        if (1 == startRange.InlineShapes.Count && WdInlineShapeType.wdInlineShapeEmbeddedOLEObject == startRange.InlineShapes[1].Type)
                        {
                            // The unit found by Previous(2), which is unit 2 (wdWord), before the
                            // picture held no shape, so startRange is used when it holds exactly
                            // one embedded OLE object.
                            endRange = startRange;
                        }
                        else
                        {
                            //endRange取前一个对象
                            if (1 == endRange.Previous(1).InlineShapes.Count && WdInlineShapeType.wdInlineShapeEmbeddedOLEObject == endRange.Previous(1).InlineShapes[1].Type)
                            {
                                // Last attempt: the character unit before endRange.
                                endRange = endRange.Previous(1);
                            }
                        }
                    }
                    // Continues only when exactly one embedded OLE object was found; every other
                    // outcome goes to the else branch below.
                    if (1 == endRange.InlineShapes.Count && WdInlineShapeType.wdInlineShapeEmbeddedOLEObject == endRange.InlineShapes[1].Type)
                    {
                        InlineShape pictureFormula = endRange.InlineShapes[1];
                        // When the picture's paragraph has a baseline alignment other than
                        // automatic, the pasted object is selected and its font position set to 0;
                        // under the alternate host the paragraph baseline is also set back to
                        // automatic.
                        if (WdBaselineAlignment.wdBaselineAlignAuto != _dictIDImageInfo[_curImageId].inlineShape.Range.Paragraphs.BaseLineAlignment)
                        {
                            pictureFormula.Select();
                            //删除时拷贝父对象baseLineAlignment，剪切板生成该对象的父段落位置同粘贴位置

                            _pluginApplication.CesApplication.Application.Selection.Font.Position = 0;

                            if (WordProccess.IsWPSApplication(_document.Application))
                            {
                                _dictIDImageInfo[_curImageId].inlineShape.Range.Paragraphs.BaseLineAlignment = WdBaselineAlignment.wdBaselineAlignAuto;
                            }
                        }
                        // DeleteSpaceRange removes the space between the new object and the
                        // picture.
                        startRange = _dictIDImageInfo[_curImageId].inlineShape.Range.Previous(1, System.Reflection.Missing.Value);
                        FormulaHelp.DeleteSpaceRange(ref startRange);
                        // The alternative text, and with it the id, moves to the new object before
                        // the picture is deleted, so later lookups by id still find this entry.
                        pictureFormula.AlternativeText = _dictIDImageInfo[_curImageId].inlineShape.AlternativeText;
                        try
                        {
                            FormulaHelp.DeleteInlineShape(ref _dictIDImageInfo[_curImageId].inlineShape);
                        }
                        catch (Exception e)
                        {
                            Logger.LogException(e);
                            // Interactive mode only asks the user to delete the picture by hand
                            // and carries on; batch mode removes the pasted object and its space
                            // and returns false, so the picture stays as it was.
                            if (bmode)
                            {
                                MessageBoxEx.Show(string.Format("删除原图失败，请手动删除原图。"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else
                            {
                                Logger.LogAppInfo("批量替换，出现删除原图失败，则不进行公式更新，恢复原图形式，由客户单条处理");
                                startRange = pictureFormula.Range.Previous(1, System.Reflection.Missing.Value);
                                FormulaHelp.DeleteSpaceRange(ref startRange);
                                FormulaHelp.DeleteInlineShape(ref pictureFormula);

                                Clipboard.Clear();
                                Logger.LogAppInfo("恢复原图完成");
                                return false;
                            }

                        }
                        // From here on the entry points at the equation object and counts as
                        // inserted.
                        _dictIDImageInfo[_curImageId].inlineShape = pictureFormula;
                        _dictIDImageInfo[_curImageId].isFormula = true;
                        try
                        {
                            // The remaining space before the new object is removed; a failure is
                            // only logged.
                            startRange = _dictIDImageInfo[_curImageId].inlineShape.Range.Previous(1, System.Reflection.Missing.Value);
                            FormulaHelp.DeleteSpaceRange(ref startRange);
                        }
                        catch (Exception exception)
                        {
                            Logger.LogException(exception);
                        }
                    }
                    else
                    {
                        Logger.LogAppInfo("Error: 未找到更新后的公式对象");
                        // No single pasted object was found: the range held in the entry, which is
                        // still the picture's, is deleted, the case is reported, the clipboard is
                        // cleared and false is returned.
                        _dictIDImageInfo[_curImageId].inlineShape.Range.Delete(System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        MessageData message = new MessageData(MessageType.SetFormulaCheckState, _document, "未找到更新后的公式对象", "公式识别-更新公式", "");
                        MessageUtility.SendMailMethod(message, false, "");
                        Clipboard.Clear();
                        return false;
                    }
                    //5.清空剪切板
                    Clipboard.Clear();
                    // Interactive mode greys the current row, and in the NotInserted view also
                    // removes the row, while the entry stays in _dictIDImageInfo.
                    if (bmode)
                    {
                        dgvImage.CurrentRow.DefaultCellStyle.BackColor = Color.FromArgb(221, 221, 221);
                    }
                    if (bmode && InsertcomboBox.SelectedIndex == (int)InsertState.NotInserted)
                    {
                        _imageIdColumnList.Remove(_curImageId);
                        int selectRow = dgvImage.CurrentRow.Index;
                        _dtMode.Rows.RemoveAt(selectRow);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                string msg = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.SetFormulaCheckState, _document, msg, "公式识别-更新公式", "");
                MessageUtility.SendMailMethod(message, false, "");
                return false;
            }
        }

        /// <summary>
        /// 数据列头页面全选事件
        /// </summary>
        /// <param name="state"></param>
        private void cbHeader_OnCheckBoxClicked(bool state)
        {
            // Checks every row when the header box is set and clears every row otherwise;
            // Convert.ToBoolean treats a null cell as false, so empty cells get checked too.
            if (state)
            {
                for (int i = 0; i < dgvImage.Rows.Count; i++)
                {
                    DataGridViewCheckBoxCell cel = (DataGridViewCheckBoxCell)dgvImage.Rows[i].Cells[0];
                    if (!Convert.ToBoolean(cel.Value))
                    {
                        cel.Value = true;
                    }
                }
            }
            else
            {
                dgvImage.Rows.OfType<DataGridViewRow>().ToList().ForEach(t => t.Cells[0].Value = state);
            }
            // EndEdit commits the new values so that EditedFormattedValue, which the other methods
            // read, agrees with them.
            dgvImage.EndEdit();
        }

        #endregion LayoutEventHandle

        /// <summary>
        /// 更新识别结果
        /// </summary>
        /// <param name="status"></param>
        private void ModifyOrClear(bool status)
        {
            // Works through the checked rows. With true, each qualifying picture in the document
            // is replaced by its recognised equation; with false, the rows and their entries are
            // removed from the panel only. Both modes remove rows from _dtMode while walking the
            // grid, so the loop reads RowCount again on every pass and steps back after each
            // removal.
            WordState wordState = new WordState(this._pluginApplication.CesApplication.Application);
            wordState.SaveInitState();
            _document.Application.ScreenUpdating = false;

            try
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                int checkNum = 0;
                int startNumber = 0;
                // checkCount is the number of checked rows, used for progress and for the message
                // shown when a single row fails.
                int checkCount = 0;
                for (int i = 0, Count = dgvImage.RowCount; i < Count; i++)
                {
                    string temp = dgvImage.Rows[i].Cells[0].EditedFormattedValue.ToString();
                    if (string.Equals(temp, "true", StringComparison.CurrentCultureIgnoreCase))
                    {
                        checkCount++;
                    }
                }
                int clickFailCount = 0;
                for (int i = 0; i < dgvImage.RowCount; i++)
                {
                    string temp = dgvImage.Rows[i].Cells[0].EditedFormattedValue.ToString();
                    // 不受排列顺序的影响
                    if (string.Equals(temp, "true", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // startNumber equals the row's index and is used as the DataTable position
                        // for removals.
                        startNumber = dgvImage.Rows[i].Index;
                        // DoInsertMathTypeFromClipBoard reads _curImageId, so it has to hold this
                        // row's id before that call.
                        _curImageId = dgvImage.Rows[i].Cells["ImageId"].Value.ToString();

                        if (status)
                        {
                            // 不该为公式的图片，要么(Result中的mathml是空，即jpg原图中没有公式; 要么用户手工修改了的output.jpg ,而且不与Result中的mathml相等)
                            // 修改一律为图片
                            if (!_dictIDImageInfo[_curImageId].isFormula && (_dictIDImageInfo[_curImageId].ResultdisplayType == ImageDisplayType.BigRealImg || _dictIDImageInfo[_curImageId].ResultdisplayType == ImageDisplayType.OriginIsUpdatedDiff))
                            {
                                // Only entries not yet inserted that have a usable result
                                // (BigRealImg or OriginIsUpdatedDiff) are updated; other checked
                                // rows are skipped and not counted.
                                MathTypeHelper.KillMathType(BrabeDex.Common.WordProccess.IsWPSApplication(_document.Application));
                                MathTypeManager mt1 = new MathTypeManager();
                                bool CopySucc = false;
                                // LocalToClipboard puts the result on the clipboard as an
                                // equation, built from MathML or LaTeX according to
                                // isResultMathML; the insert that follows depends on that
                                // clipboard content.
                                if (_dictIDImageInfo[_curImageId].isResultMathML)
                                {
                                    CopySucc = mt1.LocalToClipboard(TextFileTypeEnum.MML, _dictIDImageInfo[_curImageId].imagemathxml);
                                }
                                else
                                {
                                    CopySucc = mt1.LocalToClipboard(TextFileTypeEnum.TeX, _dictIDImageInfo[_curImageId].imageLatex);
                                }



                                // Batch mode (false): instead of prompting, the insert backs out
                                // when it can't remove the picture.
                                if (CopySucc && DoInsertMathTypeFromClipBoard(false))
                                {
                                    checkNum++;
                                    FormulaHelp.CalcuProgress(checkNum, checkCount, ref btnModify);
                                    dgvImage.Rows[i].DefaultCellStyle.BackColor = Color.FromArgb(221, 221, 221);

                                    //循环删除经常变化index 先后顺序是有影响
                                    if (InsertcomboBox.SelectedIndex == (int)InsertState.NotInserted)
                                    {
                                        // In the NotInserted view the updated row leaves the
                                        // table, and i-- keeps the next row from being skipped.
                                        // With rows A and B checked, removing A at i = 0 makes B
                                        // row 0, and i-- followed by i++ visits it.
                                        _dtMode.Rows.RemoveAt(startNumber);
                                        _imageIdColumnList.Remove(_curImageId);
                                        i--; //索引列重置
                                    }
                                }
                                else
                                {
                                    // A lone checked row gets a direct failure message; larger
                                    // batches report failures in the summary.
                                    if (checkCount == 1)
                                    {
                                        MessageBoxEx.Show("更新失败", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                    clickFailCount++;
                                    Logger.LogAppInfo(string.Format("{0}更新失败", _curImageId));
                                }
                            }
                        }
                        else
                        {
                            // Delete mode removes the entry from the panel only; the document is
                            // not touched.
                            checkNum++;

                            _dictIDImageInfo.Remove(_curImageId);
                            _imageIdColumnList.Remove(_curImageId);
                            _dtMode.Rows.RemoveAt(startNumber);
                            i--; //索引列重置



                        }
                    }
                }

                // Binding again after the loop makes the grid reflect the final table.
                dgvImage.DataSource = _dtMode.DefaultView;

                // A summary appears only when more than one row was processed or when something
                // failed; a single success or deletion shows nothing.
                if (checkNum > 1)
                {
                    if (!status)
                    {
                        MessageBoxEx.Show(string.Format("已删除{0}条记录。", checkNum), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        stopwatch.Stop();
                        string message = string.Empty;
                        if (clickFailCount > 0)
                        {
                            message = string.Format("已更新{0}条数据，更新失败{1}条数据", checkNum, clickFailCount);
                        }
                        else
                        {
                            message = string.Format("已更新{0}条数据。", checkNum);
                        }
                        Logger.LogAppInfo(string.Format("已更新{0}条数据,用时：{1}s", checkNum, stopwatch.Elapsed.TotalSeconds));
                        MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                }
                else if (clickFailCount > 0)
                {
                    stopwatch.Stop();
                    string message = string.Empty;
                    // checkNum is 0 or 1 here, and each value has its own wording.
                    if (1 == checkNum)
                    {
                        message = string.Format("已更新{0}条数据，更新失败{1}条数据", checkNum, clickFailCount);
                    }
                    else if (0 == checkNum)
                    {
                        message = string.Format("更新失败{0}条数据", clickFailCount);
                    }
                    MessageBoxEx.Show(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Logger.LogAppInfo(string.Format("已更新{0}条数据,用时：{1}s", checkNum, stopwatch.Elapsed.TotalSeconds));
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                _document.Application.ScreenUpdating = true;
                wordState.InitState();
                ShowResultMessage();
            }
        }

        /// <summary>
        /// 重新调整窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormulaRecognition_SizeChanged(object sender, EventArgs e)
        {
            try
            {

                // Lays out the pane's children by hand from the pane's size, scaled by _scaleY,
                // and stores the dock position, width and height in the settings on every resize.
                _pane = _pluginApplication.CesApplication.PaneOpened();
                if (_pane != null)
                {
                    // The toolbar's height follows its lowest visible child, so buttons that wrap
                    // onto a second line get room.
                    int panelY = GetPanelLocation(ref flowLayoutPanel1);
                    // For example, with _scaleY 1 and the pane control's right edge at 400, every
                    // child becomes 390 wide.
                    int width = _pane.Control.Right - (Int32)(10 * _scaleY);

                    flowLayoutPanel1.Location = new Point((Int32)(5 * _scaleY), (Int32)(5 * _scaleY));
                    flowLayoutPanel1.Height = panelY - flowLayoutPanel1.Location.Y;
                    flowLayoutPanel1.Width = width;

                    dgvImage.Location = new Point((Int32)(5 * _scaleY), flowLayoutPanel1.Bottom + (Int32)(3 * _scaleY));
                    // The grid takes the height left after the toolbar, the label and a margin of
                    // 10 scaled units.
                    dgvImage.Height = _pane.Control.Bottom - (flowLayoutPanel1.Bottom + lbText.Height + (Int32)(10 * _scaleY));
                    dgvImage.Width = width;

                    lbText.Location = new Point((Int32)(5 * _scaleY), dgvImage.Bottom + (Int32)(3 * _scaleY));
                    lbText.Width = width;

                    string imagePosition = _pane.DockPosition.ToString();
                    string imageWidth = _pane.Width.ToString();
                    string imageHeight = _pane.Height.ToString();
                    FileSetting.SetSystemSetting("FormRecognitionDockPosition", imagePosition);
                    FileSetting.SetSystemSetting("FormRecognitionWidth", imageWidth);
                    FileSetting.SetSystemSetting("FormRecognitionHeight", imageHeight);

                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        private int GetPanelLocation(ref FlowLayoutPanel flowLayoutPanel)
        {
            // maxX holds the largest Bottom among visible children, and the result adds a gap of
            // 5: buttons ending at 28 give 33, and no visible child gives 5.
            int maxX = 0;
            foreach (Control control in flowLayoutPanel.Controls)
            {
                if (control.Visible && control.Bottom > maxX)
                {
                    maxX = control.Bottom;
                }
            }
            return maxX + 5;
        }

        /// <summary>
        /// 根据选中得数量显示图片
        /// </summary>
        private void ShowResultMessage()
        {
            // Refreshes row heights, the selection label and the enabled state of Reset,
            // Recognition and Modify from the checked rows. uniqueCheckedId ends as the id of the
            // last checked row, which matters only when exactly one row is checked.
            _document.Application.ScreenUpdating = false;
            int count = 0;
            string uniqueCheckedId = string.Empty;
            bool display = false;
            bool hasFormula = false;
            for (int i = 0, Count = dgvImage.RowCount; i < Count; i++)
            {
                dgvImage.Rows[i].Height = (Int32)(dgvImage.RowTemplate.Height * _scaleY);
                string temp = dgvImage.Rows[i].Cells[0].EditedFormattedValue.ToString();
                if (string.Equals(temp, "true", StringComparison.CurrentCultureIgnoreCase))
                {
                    count++;
                    uniqueCheckedId = dgvImage.Rows[i].Cells["ImageId"].Value.ToString();
                    // display is set when any checked entry not yet inserted has a result that can
                    // be inserted.
                    if (!_dictIDImageInfo[uniqueCheckedId].isFormula)
                    {
                        if (_dictIDImageInfo[uniqueCheckedId].ResultdisplayType == ImageDisplayType.BigRealImg || _dictIDImageInfo[uniqueCheckedId].ResultdisplayType == ImageDisplayType.OriginIsUpdatedDiff)
                        {
                            display = true;
                        }
                    }
                    // hasFormula is set when any checked row has not been inserted yet; for a
                    // multi-row check this is what enables recognition.
                    if (!_dictIDImageInfo[uniqueCheckedId].isFormula)
                    {
                        hasFormula = true;
                    }
                }
            }

            string prompt = "当前选中：0条记录";
            if (count > 0)
            {
                prompt = string.Format("当前选中：{0}条记录", count);

                btnReset.Enabled = true;
                // With one checked row, recognition is turned off for inserted entries and for
                // OriginIsUpdatedDiff, and Modify is turned off when there is nothing to insert;
                // this branch never turns Modify on, so otherwise it keeps its previous state.
                if (count == 1)
                {
                    if (ImageDisplayType.OriginIsUpdatedDiff == _dictIDImageInfo[uniqueCheckedId].ResultdisplayType || _dictIDImageInfo[uniqueCheckedId].isFormula)
                    {
                        btnRecognition.Enabled = false;
                    }
                    else
                    {
                        btnRecognition.Enabled = true;
                    }

                    if (_dictIDImageInfo[uniqueCheckedId].isFormula || _dictIDImageInfo[uniqueCheckedId].ResultdisplayType == ImageDisplayType.DefaultImg || ImageDisplayType.TurnPngImgFail == _dictIDImageInfo[uniqueCheckedId].ResultdisplayType || ImageDisplayType.RecogniteImgFail == _dictIDImageInfo[uniqueCheckedId].ResultdisplayType)
                    {
                        btnModify.Enabled = false;
                    }
                }
                else
                {
                    //当结果使用公式插入选项，且图片文稿存在不一致情况时，需要可点击
                    if (display)
                    {
                        btnModify.Enabled = true;
                    }
                    else
                    {
                        btnModify.Enabled = false;
                    }
                    if (hasFormula)
                    {
                        btnRecognition.Enabled = true;
                    }
                    else
                    {
                        btnRecognition.Enabled = false;
                    }
                }
            }
            else
            {
                // Nothing checked disables all three buttons.
                btnModify.Enabled = false;
                btnRecognition.Enabled = false;
                btnReset.Enabled = false;
            }
            lbText.Text = prompt;
            lbText.Visible = true;
            _document.Application.ScreenUpdating = true;
        }

        /// <summary>
        /// 选中头部全选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvImage_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A header click can change every check mark, so the label and buttons are refreshed.
            ShowResultMessage();
        }

        /// <summary>
        /// 使用操作按钮后公式识别界面触发对象状态需要被还原
        /// </summary>
        private void CheckButtonName()
        {
            // Puts back the captions that progress reporting may have replaced.
            if (!btnAddImage.Text.Equals("添加"))
            {
                btnAddImage.Text = "添加";
            }
            if (!btnRecognition.Text.Equals("识别"))
            {
                btnRecognition.Text = "识别";
            }
            if (!btnFormulaCheck.Text.Equals("一致性检查"))
            {
                btnFormulaCheck.Text = "一致性检查";
            }
            this.Update();
        }

        /// <summary>
        /// 公式状态改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InsertcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilds the list for the new filter and gives the grid focus.
                CreateDgv();
                dgvImage.Select();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #region Function Mehtod

        /// <summary>
        /// 创建数据集
        /// </summary>
        private void CreateDgv()
        {
            // SelectedIndex maps directly onto InsertState; -1 falls into SelectLevel's All
            // branch.
            InsertState selectState = (InsertState)InsertcomboBox.SelectedIndex;
            SelectLevel(selectState);
            ShowResultMessage();
            this.Update();
        }

        /// <summary>
        /// 根据选择显示记录类型
        /// </summary>
        /// <param name="level"></param>
        private int SelectLevel(InsertState level)
        {
            // Rebuilds _dtMode and _imageIdColumnList from _dictIDImageInfo for the chosen filter
            // and binds the grid again. Returns the row count, or 0 after an exception, for
            // example from a missing original JPEG that ReadImage throws on, in which case the
            // table may hold only some of the rows.
            try
            {
                if (_dtMode.Rows.Count != 0)
                {
                    _dtMode.Clear();
                    _imageIdColumnList.Clear();
                }
                // The columns are created only the first time; their names match the
                // DataPropertyName of the grid columns.
                if (_dtMode.Columns.Count == 0)
                {
                    _dtMode.Columns.Add("ImageId", typeof(string));
                    _dtMode.Columns.Add("OriginImage", typeof(byte[]));
                    _dtMode.Columns.Add("RecognitResult", typeof(byte[]));
                }

                List<string> listData = new List<string>();
                // The inserted view turns off add, update and recognize, and the other views turn
                // them on; ShowResultMessage later narrows them according to the checked rows.
                if (InsertState.Inserted == level)
                {
                    listData = _dictIDImageInfo.Keys.Where(p => _dictIDImageInfo[p].isFormula).ToList();
                    btnAddImage.Enabled = false;
                    btnModify.Enabled = false;
                    btnRecognition.Enabled = false;
                }
                else if (level == InsertState.NotInserted)
                {
                    listData = _dictIDImageInfo.Keys.Where(p => !_dictIDImageInfo[p].isFormula).ToList();
                    btnAddImage.Enabled = true;
                    btnModify.Enabled = true;
                    btnRecognition.Enabled = true;
                }
                else
                {
                    listData = _dictIDImageInfo.Keys.ToList();
                    btnAddImage.Enabled = true;
                    btnModify.Enabled = true;
                    btnRecognition.Enabled = true;
                }

                foreach (string key in listData)
                {
                    DataRow row = _dtMode.NewRow();
                    row["ImageId"] = key;
                    row["OriginImage"] = ReadImage(_dictIDImageInfo[key].originalJpgPath);
                    // The result column uses each entry's display type, so failure states show
                    // their built-in pictures.
                    row["RecognitResult"] = ReadImage(_dictIDImageInfo[key].imageResultPath, _dictIDImageInfo[key].ResultdisplayType);
                    _dtMode.Rows.Add(row);
                    _imageIdColumnList.Add(key);
                }

                dgvImage.DataSource = _dtMode.DefaultView;
                dgvImage.AutoGenerateColumns = false;
                dgvImage.ClearSelection();

                // The header check box is reset, since no row is checked after rebinding.
                _cbHeader._checked = false;
                for (int i = 0, Count = dgvImage.Rows.Count; i < Count; i++)
                {
                    DataGridViewRow row = dgvImage.Rows[i];
                    string key = dgvImage.Rows[i].Cells["ImageId"].Value.ToString();
                    // Inserted entries are greyed and the rest are white.
                    if (_dictIDImageInfo[key].isFormula)
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(221, 221, 221);
                    }
                    else
                    {
                        row.DefaultCellStyle.BackColor = Color.White;
                    }
                }

                return dgvImage.Rows.Count;
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                return 0;
            }
        }

        /// <summary>
        /// 公式识别检查一致性
        /// </summary>
        /// <param name="document"></param>
        private void FormulaCheck(Document document, System.ComponentModel.BackgroundWorker worker)
        {
            // Finds equation objects in the saved file whose preview image may not match their
            // content. It saves the document, lets IdentifyImage refresh _imagesMap and collects
            // equation OLE objects from an extracted copy. It then runs an external converter on
            // each object to get MathML from both the preview WMF and the object data, and adds a
            // _dictIDImageInfo entry for every mismatch or unreadable preview. Progress runs from
            // 25 to 90.
            int nProcessValue = 0;
            #region declaration & definition

            // Cleared on every run and set when the converter reports a fatal failure, so that
            // GetCheckNum can skip its summary.
            _isMathTypeError = false;
            // The document is saved first so the copy taken from disk below includes recent edits.
            FormulaHelp.SaveDocument(document);
            nProcessValue = 25;
            FormHandle.ReportProgress(ref worker, nProcessValue);
            IdentifyImage(document, nProcessValue, 40, worker);

            try
            {
                string fileToOpen = string.Empty;
                {
                    // Same copy-and-extract steps as InitImageInfoList; the GUID names keep
                    // repeated runs apart.
                    fileToOpen = Path.Combine(_TempDocumentDir, Guid.NewGuid().ToString() + Path.GetFileName(_document.FullName));
                    File.Copy(_document.FullName, fileToOpen);
                }
                string tempOOxmlPath = Path.Combine(_TempDocumentDir, Guid.NewGuid().ToString());
                // Extract the file to the current directory.
                FormulaHelp.ExtractDocument(fileToOpen, tempOOxmlPath);
                ImageInfo imageInfo = null;
                ImageProperty imageProperty = null;
                Logger.LogAppInfo("FormulaCheck time 2 step new: " + DateTime.Now.ToString());
                string numberPattern = @"[\.．–－—-]+";
                string imagePattern = string.Format(@"^[\s]*图[\s]*(\d+|[A-Z])({0}[\d+])?({0}[\d+])?", numberPattern);

                #endregion
                List<FormulaCheckInfo> formulaCheckInfoArray = new List<FormulaCheckInfo>();

                GeneralRepair.WordprocessingDocumentNormal(fileToOpen);

                using (WordprocessingDocument package = WordprocessingDocument.Open(fileToOpen, false))
                {
                    MainDocumentPart mainPart = package.MainDocumentPart;
                    Body body = mainPart.Document.Body;

                    #region acquire source map object

                    List<DocumentFormat.OpenXml.Math.OfficeMath> mathFormulas = mainPart.Document.Descendants<DocumentFormat.OpenXml.Math.OfficeMath>().ToList();
                    List<DocumentFormat.OpenXml.Math.Paragraph> paragraphs = mainPart.Document.Descendants<DocumentFormat.OpenXml.Math.Paragraph>().ToList();
                    List<OleObject> oleObjects = mainPart.Document.Descendants<OleObject>().Where(ole => ole.ProgId != null && ole.ProgId.HasValue && ole.ProgId.Value.StartsWith("Equation")).ToList();
                    List<EmbeddedObject> embeddedObjects = body.Descendants<EmbeddedObject>().ToList();
                    EmbeddedObject embeddedObject;
                    #endregion

                    #region 生成ImageMap
                    // Relationship id of the first v:imagedata, which for an embedded object is
                    // its preview image.
                    Func<OpenXmlElement, string> getImageRelationId = (element) =>
                    {
                        string imageRelationId = string.Empty;
                        List<ImageData> picImageDatas = element.Descendants<ImageData>().ToList();
                        if (picImageDatas.Count == 0)
                            return string.Empty;

                        ImageData PicimageData = picImageDatas[0];
                        if (PicimageData.RelationshipId != null)
                            imageRelationId = PicimageData.RelationshipId.Value;
                        return imageRelationId;
                    };

                    // Part URI or local file path for a relationship id; empty when neither table
                    // holds the id.
                    Func<string, string> imageUri = (rIdImage) =>
                    {
                        string normalImageUri = string.Empty;
                        Dictionary<string, OpenXmlPart> PartContainer =
                        mainPart.Parts.ToDictionary(part => part.RelationshipId, part => part.OpenXmlPart);
                        Dictionary<string, ExternalRelationship> ExternaRelationshipContainer =
                        mainPart.ExternalRelationships.ToDictionary(p => p.Id);
                        if (PartContainer.Keys.Contains(rIdImage))
                        {
                            OpenXmlPart imagePart = PartContainer[rIdImage];
                            try
                            {
                                normalImageUri = imagePart.Uri.ToString();
                            }
                            catch (Exception exception)
                            {
                                normalImageUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        else if (ExternaRelationshipContainer.ContainsKey(rIdImage))
                        {
                            ExternalRelationship externalImage = ExternaRelationshipContainer[rIdImage];
                            try
                            {
                                if (externalImage.Uri.IsFile)
                                {
                                    normalImageUri = externalImage.Uri.LocalPath;
                                }
                            }
                            catch (Exception exception)
                            {
                                normalImageUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        return normalImageUri;
                    };

                    // Records the image path and type the same way as in InitImageInfoList; an
                    // unknown extension is logged and Type is left unchanged.
                    Action<string> fillImage = (uri) =>
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(uri))
                            {
                                if (File.Exists(uri))
                                {
                                    imageInfo.imagePath = uri;
                                }
                                else
                                {
                                    imageInfo.imagePath = tempOOxmlPath + uri.Replace(@"/", "\\");
                                }
                                string extension = Path.GetExtension(uri);
                                extension = extension.Substring(1, extension.Length - 1);
                                ImageType imageType = (ImageType)Enum.Parse(typeof(ImageType), extension, true);
                                imageProperty.Type = imageType.ToString();
                            }
                            else
                            {
                                imageInfo.imagePath = string.Empty;
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.LogException(exception);
                        }
                    };
                    #endregion

                    #region getOLEMessage

                    // Same id extraction as in InitImageInfoList: the first ';' entry containing
                    // id, returning the text between its first and second ':'.
                    Func<string, string> getProperty = (description) =>
                    {
                        string value = string.Empty;
                        List<string> properties = description.Split(';').ToList();
                        for (int i = 0; i < properties.Count; i++)
                        {
                            if (properties[i].Contains("id"))
                            {
                                value = properties[i].Split(':')[1];
                                break;
                            }
                        }
                        return value;
                    };

                    // True only for ids that IdentifyImage put into _imagesMap.
                    Func<string, OpenXmlElement, bool> isSameId = (id, element) =>
                    {
                        if (string.IsNullOrEmpty(id) || !_imagesMap.ContainsKey(id))
                        {
                            return false;
                        }
                        return true;
                    };

                    // Same lookup as imageUri, applied to the relationship of the OLE object's
                    // data.
                    Func<string, string> getOleUri = (rIdObject) =>
                    {
                        string normalOleObejctUri = string.Empty;
                        Dictionary<string, OpenXmlPart> PartContainer =
                        mainPart.Parts.ToDictionary(part => part.RelationshipId, part => part.OpenXmlPart);
                        Dictionary<string, ExternalRelationship> ExternaRelationshipContainer =
                        mainPart.ExternalRelationships.ToDictionary(p => p.Id);
                        if (PartContainer.Keys.Contains(rIdObject))
                        {
                            OpenXmlPart oleObjectPart = PartContainer[rIdObject];
                            try
                            {
                                normalOleObejctUri = oleObjectPart.Uri.ToString();
                            }
                            catch (Exception exception)
                            {
                                normalOleObejctUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        else if (ExternaRelationshipContainer.ContainsKey(rIdObject))
                        {
                            ExternalRelationship externalOleObejctUri = ExternaRelationshipContainer[rIdObject];
                            try
                            {
                                if (externalOleObejctUri.Uri.IsFile)
                                {
                                    normalOleObejctUri = externalOleObejctUri.Uri.LocalPath;
                                }
                            }
                            catch (Exception exception)
                            {
                                normalOleObejctUri = string.Empty;
                                Logger.LogException(exception);
                            }
                        }
                        return normalOleObejctUri;
                    };
                    // Maps a part URI into the extracted folder unless it already names an
                    // existing file; an empty URI gives tempOOxmlPath itself.
                    Func<string, string> realUri = (uri) =>
                    {
                        try
                        {
                            if (File.Exists(uri))
                            {
                                return uri;
                            }
                            else
                            {
                                return tempOOxmlPath + uri.Replace(@"/", "\\");
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.LogException(exception);
                            return string.Empty;
                        }
                    };

                    #endregion

                    for (int i = 0; i < embeddedObjects.Count; i++)
                    {
                        embeddedObject = embeddedObjects[i];
                        // Only OLE objects whose ProgId starts with Equation are checked, the
                        // counterpart of the filter in InitImageInfoList.
                        List<OleObject> embeddedOleObjects = embeddedObject.Descendants<OleObject>().Where(ole => ole.ProgId != null && ole.ProgId.HasValue && ole.ProgId.Value.StartsWith("Equation")).ToList();
                        if (embeddedOleObjects.Count != 0)
                        {
                            OleObject oleObject = embeddedOleObjects[0];
                            if (oleObject.ProgId != null && !string.IsNullOrEmpty(oleObject.ProgId.Value))
                            {
                                // oleObject.Id is the relationship id of the object's data part,
                                // and that part's extracted file becomes the equation source.
                                string oleUri = getOleUri(oleObject.Id);
                                string equationPath = realUri(oleUri);
                                if (!string.IsNullOrEmpty(equationPath))
                                {
                                    //且图片是最基础得分析，获取公式后需要鉴定图片的关系
                                    List<Shape> shapes = embeddedObject.Descendants<DocumentFormat.OpenXml.Vml.Shape>().ToList();
                                    if (shapes.Count != 0)
                                    {
                                        Shape oleShape = shapes[0];
                                        // The VML shape's alt text must carry the marker text and
                                        // an id known to _imagesMap.
                                        if (oleShape.Alternate != null && oleShape.Alternate.Value.Contains("FounderCES") && oleShape.Alternate.Value.Contains("id"))
                                        {
                                            string id = string.Empty;
                                            id = getProperty(oleShape.Alternate.Value);
                                            if (isSameId(id, oleShape))
                                            {
                                                string imageRelationId = string.Empty;
                                                string uri = string.Empty;
                                                if (_imagesMap.ContainsKey(id))
                                                {
                                                    imageInfo = _imagesMap[id];
                                                    imageProperty = imageInfo.imageProperty;
                                                    imageInfo.picNote = string.Empty;
                                                    imageRelationId = getImageRelationId(embeddedObject);
                                                    uri = imageUri(imageRelationId);
                                                    // fillImage stores the preview image path in
                                                    // imageInfo.imagePath, which is passed to
                                                    // FormulaCheckInfo next to the object path.
                                                    fillImage(uri);

                                                    if (imageInfo.isInline)
                                                    {
                                                        imageInfo.imageLayout = ImageLayout.Inline;
                                                    }
                                                    else
                                                    {
                                                        imageInfo.imageLayout = ImageLayout.Block;
                                                    }
                                                    if (String.IsNullOrEmpty(imageProperty.State))
                                                    {
                                                        imageProperty.State = "可处理";
                                                    }

                                                    // Records the id, preview image, object data and
                                                    // ProgId for the conversion pass.
                                                    FormulaCheckInfo formulaCheckInfo = new FormulaCheckInfo(id, imageInfo.imagePath, equationPath, oleObject.ProgId);
                                                    formulaCheckInfoArray.Add(formulaCheckInfo);
                                                }
                                                nProcessValue = 65;
                                                // Progress band 40 to 65 while collecting.
                                                FormHandle.CalcuWorkerProgress(ref worker, i, embeddedObjects.Count, 40, nProcessValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                #region 公式一致性检查
                // totalCount is the number of collected equations, which GetCheckNum reports as
                // the number checked.
                _formulaCheckNum.totalCount = formulaCheckInfoArray.Count;
                int total = formulaCheckInfoArray.Count;
                int count = 0;
                int opmNum = 0;
                foreach (FormulaCheckInfo formulaCheckInfo in formulaCheckInfoArray)
                {
                    // Ids already in the panel are skipped, so Add below never meets them;
                    // cancellation is checked only for new ids.
                    if (!_dictIDImageInfo.ContainsKey(formulaCheckInfo.id))
                    {
                        if (null != worker && worker.CancellationPending)
                            break;

                        //内存清除方法
                        if (opmNum > 5)
                        {
                            MathTypeHelper.KillMathTypeServer(BrabeDex.Common.WordProccess.IsWPSApplication(_document.Application));
                            opmNum = 0;
                        }
                        Process p = new Process();

                        string currentExecDir = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                        UriBuilder uri = new UriBuilder(currentExecDir);
                        string curTaskPath = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));

                        // BinAndWMF2MathML.exe, in the MathTypeEquation folder under this
                        // assembly's directory, receives five quoted arguments: the preview WMF,
                        // the object data, the two MathML output paths and the ProgId.
                        p.StartInfo.FileName = Path.Combine(curTaskPath, "MathTypeEquation//BinAndWMF2MathML.exe");
                        p.StartInfo.Arguments = "\"" + formulaCheckInfo.wmfPath + "\" \"" + formulaCheckInfo.objectBinPath + "\" \"" + formulaCheckInfo.wmfMathML + "\" \"" + formulaCheckInfo.objectBinMathML + "\" \"" + formulaCheckInfo.progID + "\""; //argument
                        p.StartInfo.RedirectStandardOutput = true;
                        p.StartInfo.CreateNoWindow = true;
                        p.StartInfo.UseShellExecute = false;
                        p.Start();
                        StringBuilder result = new StringBuilder();
                        // Waits for the converter's output. Any output containing error is logged,
                        // and output containing the catastrophic-failure text stops the whole
                        // check after telling the user.
                        result.Append(p.StandardOutput.ReadToEnd());
                        if (result.ToString().Contains("error"))
                        {
                            Logger.LogAppInfo("BinAndWMF2MathML 执行失败");
                            Logger.LogAppInfo(p.StartInfo.Arguments);
                            Logger.LogAppInfo(result.ToString());
                            if (result.ToString().Contains("灾难性故障"))
                            {
                                _isMathTypeError = true;
                                MessageBoxEx.Show("Mathtype已过期，请重新激活后再进行公式识别及检查。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // Returning here skips the remaining objects; _isMathTypeError
                                // then lets GetCheckNum stay silent when nothing was counted.
                                return;
                            }
                        }

                        // Preview image for the list: originImage\abc.jpg for id abc.
                        string jpgPath = Path.Combine(_originImageDir, formulaCheckInfo.id + ".jpg");
                        // Both MathML outputs exist and are non-empty: a difference adds an entry
                        // whose result is the preview's MathML, while equal content adds nothing.
                        if (File.Exists(formulaCheckInfo.wmfMathML) && File.Exists(formulaCheckInfo.objectBinMathML) && !FormulaHelp.IsEmptyMathML(formulaCheckInfo.wmfMathML) && !FormulaHelp.IsEmptyMathML(formulaCheckInfo.objectBinMathML))
                        {
                            if (!FormulaHelp.IsSameMathML(formulaCheckInfo.id, formulaCheckInfo.wmfMathML, formulaCheckInfo.objectBinMathML))
                            {
                                // 以Word中的公式为准
                                string resultMathml = Path.Combine(_resultDir, formulaCheckInfo.id + "_mathml.xml");
                                // Copied to result\abc_mathml.xml for id abc, overwriting any
                                // earlier copy.
                                File.Copy(formulaCheckInfo.wmfMathML, resultMathml, true);
                                if (ImageHelper.EmfAndWmfToJpeg(formulaCheckInfo.wmfPath, jpgPath, _scaleY))
                                {
                                    _dictIDImageInfo.Add(formulaCheckInfo.id, CheckEntry(formulaCheckInfo, jpgPath, resultMathml));
                                }
                                else
                                {
                                    Logger.LogAppInfo(string.Format("一致性检查 EmfAndWmfToJpeg 失败 emfpath:[{0}], jpgPath[{1}]", formulaCheckInfo.wmfPath, jpgPath));
                                    // A failed JPEG conversion drops the object and skips its
                                    // progress step.
                                    continue;
                                }
                            }
                        }
                        else if ((!File.Exists(formulaCheckInfo.wmfMathML) && File.Exists(formulaCheckInfo.wmfPath)) || FormulaHelp.IsEmptyMathML(formulaCheckInfo.wmfMathML))
                        {
                            // The preview gave no usable MathML, so the entry is added without a
                            // result file.
                            if (ImageHelper.EmfAndWmfToJpeg(formulaCheckInfo.wmfPath, jpgPath, _scaleY))
                            {
                                _dictIDImageInfo.Add(formulaCheckInfo.id, CheckEntry(formulaCheckInfo, jpgPath, null));
                            }
                            else
                            {
                                Logger.LogAppInfo(string.Format("一致性检查 EmfAndWmfToJpeg 失败 emfpath:[{0}], jpgPath[{1}]", formulaCheckInfo.wmfPath, jpgPath));
                                continue;
                            }
                        }
                        else if (File.Exists(formulaCheckInfo.wmfMathML) && File.Exists(formulaCheckInfo.wmfPath))
                        {
                            // The preview's MathML exists but the object data gave none, so the
                            // preview's MathML becomes the result.
                            string resultMathml = Path.Combine(_resultDir, formulaCheckInfo.id + "_mathml.xml");
                            File.Copy(formulaCheckInfo.wmfMathML, resultMathml, true);
                            if (ImageHelper.EmfAndWmfToJpeg(formulaCheckInfo.wmfPath, jpgPath, _scaleY))
                            {
                                _dictIDImageInfo.Add(formulaCheckInfo.id, CheckEntry(formulaCheckInfo, jpgPath, resultMathml));
                            }
                            else
                            {
                                Logger.LogAppInfo(string.Format("一致性检查 EmfAndWmfToJpeg 失败 emfpath:[{0}], jpgPath[{1}]", formulaCheckInfo.wmfPath, jpgPath));
                                continue;
                            }

                        }
                        else
                        {
                            Logger.LogAppInfo(string.Format("生成mathml失败，wmfPath={0} objectBinPath={1}", formulaCheckInfo.wmfPath, formulaCheckInfo.objectBinPath));
                        }
                        // Progress band 65 to 90, counting processed new objects.
                        count++;
                        nProcessValue = 90;
                        FormHandle.CalcuWorkerProgress(ref worker, count, total, 65, nProcessValue);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception ends the check and is reported through MessageUtility; entries
                // added before it stay.
                Logger.LogException(ex);
                string msg = DisposeException.ErrorDetails(ex);
                MessageData message = new MessageData(MessageType.ChecknessForEquation, _document, msg, "公式识别-一致性检查", "");
                MessageUtility.SendMailMethod(message, false, "");
                return;
            }
        }

        private void backgroundFormulaCheck_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Runs the check on the worker thread and reports 100 afterwards, also after an early
            // return.
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            FormulaCheck(_document, worker);
            FormHandle.ReportProgress(ref worker, 100);
        }

        private void backgroundFormulaCheck_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // An exception from DoWork is only shown here; cancellation needs no extra step.
            if (e.Error != null)
            {
                MessageBoxEx.Show(e.Error.Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (e.Cancelled)
            {
                return;
            }
        }

        /// <summary>
        /// 让列表最后一个处于选中状态
        /// </summary>
        private void SetLastRowSelect()
        {
            try
            {
                // Unchecks and deselects every row, then marks the last one, which after
                // btnAddImage_Click is the newest row because rows are appended at the end.
                if (dgvImage.RowCount > 0)
                {
                    for (int i = 0, Count = dgvImage.RowCount; i < Count; i++)
                    {
                        dgvImage.Rows[i].Cells[0].Value = false;
                        dgvImage.Rows[i].Selected = false;
                    }

                    dgvImage.Rows[dgvImage.RowCount - 1].Cells[0].Value = true;
                    dgvImage.Rows[dgvImage.RowCount - 1].Selected = true;
                    dgvImage.Update();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        #endregion

        #region Kernel

        /// <summary>
        /// 清空列表信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the panel after confirmation, with a stronger warning when some pictures
            // still have a result that could be inserted. The document and its saved XML part are
            // not changed here; the XML is rewritten the next time an action saves.
            string msg = "是否确定清空公式识别面板的所有记录？";
            // Counts entries not yet inserted whose display type is BigRealImg or
            // OriginIsUpdatedDiff, the same test ModifyOrClear uses before updating.
            int formulaCount = _dictIDImageInfo.Keys.Where(p => (_dictIDImageInfo[p].ResultdisplayType == ImageDisplayType.BigRealImg && !_dictIDImageInfo[p].isFormula) || (_dictIDImageInfo[p].ResultdisplayType == ImageDisplayType.OriginIsUpdatedDiff && !_dictIDImageInfo[p].isFormula)).ToList().Count;
            if (formulaCount > 0)
            {
                msg = "您还有可直接更新的公式，是否确定清空公式识别面板的所有记录？";
            }
            if (MessageBoxEx.Show(msg, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // All three stores are cleared together, so the list and the dictionary stay in
                // step.
                _dictIDImageInfo.Clear();
                _imageIdColumnList.Clear();
                _dtMode.Clear();
            }
        }
        #endregion
    }
}
