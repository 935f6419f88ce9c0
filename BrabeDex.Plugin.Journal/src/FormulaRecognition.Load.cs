/*
 * Sets up the formula recognition panel and collects the document's images and formulas.
 * FormulaRecognition_Load prepares the grid and the temporary folders. IdentifyImage fills
 * _imagesMap, keyed by image id, and tags untagged shapes. CheckEntry builds a grid entry for a
 * formula found by the consistency check, taking its shape from that map, so IdentifyImage must
 * run before it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BrabeDex.Common;
using Microsoft.Office.Interop.Word;
using Logger = Founder.Proofread.Log.Logger;

namespace BrabeDex.Plugin.Journal
{
    public partial class FormulaRecognition
    {
        /// <summary>
        /// 加载面板：缩放、列头全选框列（第0列）、恢复文档中保存的记录及其临时目录、预处理图片信息、显示列表
        /// </summary>
        private void FormulaRecognition_Load(object sender, EventArgs e)
        {
            try
            {
                _scaleY = FormHandle.ScaleY(this);
                // The header checkbox is wired to cbHeader_OnCheckBoxClicked before the column is
                // inserted at index 0, which makes it the grid's first column.
                _cbHeader = new DatagridViewCheckBoxHeaderCell();
                _cbHeader.OnCheckBoxClicked += new CheckBoxClickedHandler(cbHeader_OnCheckBoxClicked);
                dataGridViewCheckBoxColumn1.HeaderCell = _cbHeader;
                dataGridViewCheckBoxColumn1.Width = 30;
                dgvImage.Columns.Insert(0, dataGridViewCheckBoxColumn1);

                // When nothing can be restored from the document under _nameSpace, a new folder
                // named by a fresh GUID is set up under the Word temp folder. When _document is
                // null, the existing folder fields are used as they are.
                if (_document != null && !RecognResult_load(_document, _nameSpace))
                {
                    _TempDocumentDir = Path.Combine(FileManager.GetWordTemp(), "Formula", Guid.NewGuid().ToString());
                    _originImageDir = Path.Combine(_TempDocumentDir, "originImage");
                    _resultImageDir = Path.Combine(_TempDocumentDir, "resultImage");
                    _resultDir = Path.Combine(_TempDocumentDir, "result");
                }
                // CreateDirectory does nothing for folders that already exist, so restored folders
                // are reused.
                Directory.CreateDirectory(_originImageDir);
                Directory.CreateDirectory(_resultImageDir);
                Directory.CreateDirectory(_resultDir);

                _backgroundWorker1 = new BackgroundWorker();
                InitImageInfo();
                CreateDgv();
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the rest of the loading, including building the list,
                // is skipped.
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 收集文档中替换文字带标记（FounderCES;id:…）的嵌入图片与公式，未带标记的嵌入图片与公式先写入标记（有写入时保存文档），
        /// 进度在fromPct到toPct之间
        /// </summary>
        private void IdentifyImage(Document document, int fromPct, int toPct, BackgroundWorker worker)
        {
            // The map is rebuilt from scratch on each call.
            _imagesMap.Clear();
            bool tagged = false;
            InlineShapes inlineShapes = document.InlineShapes;
            // Word collections are indexed from 1.
            for (int i = 1; i <= inlineShapes.Count; i++)
            {
                // Cancelling returns at once and skips the save below, even if tags were already
                // written.
                if (worker != null && worker.CancellationPending)
                    return;
                InlineShape inlineShape = inlineShapes[i];
                string text = inlineShape.AlternativeText ?? string.Empty;
                // Shapes that are already tagged, pictures and formulas are all taken. Any other
                // shape only advances the progress.
                if (text.Contains(ImageProperty.Tag) || inlineShape.Type == WdInlineShapeType.wdInlineShapePicture || FormulaHelp.IsFormulaInlineShape(document, inlineShape))
                {
                    ImageProperty imageProperty = null;
                    // Receives imageProperty and the tagged flag back through ref.
                    FormulaHelp.SetInlineShapeAlterText(ref inlineShape, ref imageProperty, ref tagged);
                    // If two shapes carry the same id, only the first is kept.
                    if (!_imagesMap.ContainsKey(imageProperty.Id))
                    {
                        _imagesMap[imageProperty.Id] = new ImageInfo { isInline = true, inlineShape = inlineShape, imageProperty = imageProperty };
                    }
                }
                // Progress is reported for every shape, matched or not, and scaled into the range
                // from fromPct to toPct.
                FormHandle.CalcuWorkerProgress(ref worker, i, inlineShapes.Count, fromPct, toPct);
            }
            // The document is saved once, after the loop, and only if a tag was written.
            if (tagged)
                FormulaHelp.SaveDocument(document);
        }

        /// <summary>
        /// 一致性检查发现的公式：有Word中公式的MathML时可直接更新（与编辑状态不一致），否则需人工确认
        /// </summary>
        private FormulaImageInfo CheckEntry(FormulaCheckInfo info, string jpgPath, string resultMathml)
        {
            FormulaImageInfo picInfo = new FormulaImageInfo();
            picInfo.imageId = info.id;
            picInfo.originalJpgPath = jpgPath;
            picInfo.isFormulaCheck = true;
            // Whether a MathML result exists decides both the result type and the display state.
            picInfo.isResultMathML = resultMathml != null;
            picInfo.imagemathxml = resultMathml;
            picInfo.ResultdisplayType = resultMathml != null ? ImageDisplayType.OriginIsUpdatedDiff : ImageDisplayType.DefaultImg;
            // info.id must be a key that IdentifyImage put into _imagesMap.
            picInfo.inlineShape = _imagesMap[info.id].inlineShape;
            return picInfo;
        }
    }
}
