/*
 * Runs the formula recognition pane in a plain Form on its own Word instance, against articles
 * built as .docx files with the Open XML SDK, and checks what its buttons leave behind. The pane
 * keeps its state in a custom XML part under Ns: a root holding the documentDir attribute and one
 * element per listed picture or object, with files under originImage, result and resultImage in
 * that folder. Buttons are found by their text in flowLayoutPanel1, message boxes are read and
 * closed through OnModal, and row clicks are raised by calling the grid's protected DataGridView
 * handlers. FormulaButton_ShowsThePane_AndResizingItStoresItsDockPositionAndSize alone goes
 * through the add-in's ribbon, on the fixture's Word instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using BrabeDex.Common;
using BrabeDex.Plugin.Core;
using BrabeDex.Plugin.Journal;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Tools;
using OpenMcdf;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Word = Microsoft.Office.Interop.Word;

namespace Tests
{
    /// <summary>The ribbon shows the formula recognition pane; it tags the article's pictures and equation objects, adds them, recognises them at the gateway stand-in, updates, edits, checks and deletes them, and restores its rows.</summary>
    [Collection("Word add-in")]
    public class FormulaTests : PdfServerTest
    {
        /// <summary>
        /// The namespace passed to each pane and used to find the part that holds its saved state.
        /// </summary>
        private const string Ns = "http://www.brabedex.com/formula";
        /// <summary>
        /// A Word instance of the test's own, separate from the fixture's, which only the ribbon
        /// test uses.
        /// </summary>
        private readonly Word.Application _word = new Word.Application();
        /// <summary>
        /// Holds the pane while it is shown; Dispose disposes it before the base class cleans up.
        /// </summary>
        private readonly Form _host = new Form();
        private readonly WordAddInFixture _addIn;
        private Word.Document _doc;
        private FormulaRecognition _pane;

        public FormulaTests(WordAddInFixture addIn) : base("13800000003:secret:公式", 20)
        {
            _addIn = addIn;
        }

        public override void Dispose()
        {
            _host.Dispose();
            base.Dispose();
        }

        /// <summary>An author's article: its one paragraph holds an untagged JPEG picture for each formula, whose comment segment carries the formula.</summary>
        private static string NewArticle(params string[] formulas)
        {
            string path = Path.Combine(LibraryTests.NewFolder(), "formula.docx");
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles();
                var paragraph = new W.Paragraph(new W.Run(new W.Text("设")));
                foreach (string formula in formulas)
                {
                    byte[] jpg;
                    // A blank white 60 by 20 pixel image; only its comment segment differs from
                    // one formula to the next.
                    using (var bitmap = new Bitmap(60, 20))
                    using (var ms = new MemoryStream())
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                            g.Clear(Color.White);
                        bitmap.Save(ms, ImageFormat.Jpeg);
                        jpg = ms.ToArray();
                    }
                    byte[] text = Encoding.UTF8.GetBytes(formula);
                    // A JPEG comment segment: the marker bytes, then a big-endian length that
                    // counts its own two bytes plus the text. Example: "x^{2}+1" is 7 UTF-8 bytes,
                    // so the length is 9, written as 0x00, 0x09.
                    byte[] comment = new byte[] { 0xFF, 0xFE, (byte)((text.Length + 2) >> 8), (byte)(text.Length + 2) }.Concat(text).ToArray();
                    ImagePart image = main.AddImagePart(ImagePartType.Jpeg);
                    // Inserted after the first two bytes, the start-of-image marker, so the
                    // comment becomes the first segment of the file.
                    using (var ms = new MemoryStream(jpg.Take(2).Concat(comment).Concat(jpg.Skip(2)).ToArray()))
                        image.FeedData(ms);
                    // The extent in EMUs matches the bitmap at 96 dpi, 9525 EMUs to a pixel: 60 ×
                    // 9525 = 571500 and 20 × 9525 = 190500.
                    string drawing = "<w:drawing xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main' xmlns:wp='http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing' xmlns:a='http://schemas.openxmlformats.org/drawingml/2006/main' xmlns:pic='http://schemas.openxmlformats.org/drawingml/2006/picture' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>"
                        + "<wp:inline><wp:extent cx='571500' cy='190500'/><wp:docPr id='1' name='公式'/><a:graphic><a:graphicData uri='http://schemas.openxmlformats.org/drawingml/2006/picture'>"
                        + "<pic:pic><pic:nvPicPr><pic:cNvPr id='1' name='p1.jpg'/><pic:cNvPicPr/></pic:nvPicPr><pic:blipFill><a:blip r:embed='" + main.GetIdOfPart(image) + "'/></pic:blipFill><pic:spPr/></pic:pic>"
                        + "</a:graphicData></a:graphic></wp:inline></w:drawing>";
                    // Each picture gets its own run, so the paragraph reads "设", then the pictures
                    // in order, then "为公式".
                    paragraph.AppendChild(new W.Run(new W.Drawing(drawing)));
                }
                paragraph.AppendChild(new W.Run(new W.Text("为公式")));
                main.Document = new W.Document(new W.Body(paragraph));
            }
            return path;
        }

        // MTEF 5：一行，一个变量字符
        private static byte[] Mtef(char c)
        {
            // Only the character varies, so the equations for x and y differ in that one byte; the
            // array is 5 + 6 + 10 = 21 bytes long.
            return new byte[] { 5, 1, 0, 6, 0 }.Concat(Encoding.ASCII.GetBytes("Tests\0")).Concat(new byte[] { 0, 1, 0, 2, 0, 0x83, (byte)c, 0, 0, 0 }).ToArray();
        }

        /// <summary>
        /// An article holding one untagged MathType equation object: its picture (WMF with the MTEF in a comment record) shows "x",
        /// its object data ("Equation Native" stream) holds "y".
        /// </summary>
        private static string NewEquationArticle()
        {
            string folder = LibraryTests.NewFolder(), bin = Path.Combine(folder, "ole.bin"), tex = Path.Combine(folder, "x.tex");
            File.WriteAllText(tex, "$x$");
            // The converter turns the TeX "$x$" into a WMF written next to it as x.tex.wmf, which
            // becomes the picture the object shows.
            new EquationConverter.MathTypeManager().LocalToFile(EquationConverter.TextFileTypeEnum.TeX, EquationConverter.FileTypeEnum.WMF, tex, tex + ".wmf");
            byte[] wmf = File.ReadAllBytes(tex + ".wmf");
            using (RootStorage root = RootStorage.Create(bin))
            using (CfbStream stream = root.CreateStream("Equation Native"))
            {
                // A 28-byte header comes before the MTEF: its first byte holds 28, and the four
                // bytes from offset 8 hold the MTEF length in BitConverter's byte order. With the
                // 21-byte MTEF for y, the stream is 49 bytes long.
                byte[] native = new byte[28].Concat(Mtef('y')).ToArray();
                native[0] = 28;
                BitConverter.GetBytes(Mtef('y').Length).CopyTo(native, 8);
                stream.Write(native, 0, native.Length);
            }
            string path = Path.Combine(folder, "equation.docx");
            using (var doc = WordprocessingDocument.Create(path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = doc.AddMainDocumentPart();
                main.AddNewPart<StyleDefinitionsPart>().Styles = new W.Styles();
                ImagePart image = main.AddImagePart(ImagePartType.Wmf);
                image.FeedData(new MemoryStream(wmf));
                EmbeddedObjectPart ole = main.AddEmbeddedObjectPart("application/vnd.openxmlformats-officedocument.oleObject");
                ole.FeedData(File.OpenRead(bin));
                // The VML shape E1 shows the WMF picture, and the OLE object points at that shape
                // through ShapeID and at the compound file through its relationship id.
                string obj = "<w:object xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main' xmlns:v='urn:schemas-microsoft-com:vml' xmlns:o='urn:schemas-microsoft-com:office:office' xmlns:r='http://schemas.openxmlformats.org/officeDocument/2006/relationships'>"
                    + "<v:shape id='E1' style='width:20pt;height:10pt'><v:imagedata r:id='" + main.GetIdOfPart(image) + "'/></v:shape>"
                    + "<o:OLEObject Type='Embed' ProgID='Equation.DSMT4' ShapeID='E1' DrawAspect='Content' ObjectID='_1' r:id='" + main.GetIdOfPart(ole) + "'/></w:object>";
                main.Document = new W.Document(new W.Body(new W.Paragraph(new W.Run(new W.Text("公式")), new W.Run(new W.EmbeddedObject(obj)))));
            }
            return path;
        }

        /// <summary>Opens the article in Word, shows the pane (its Load scans and tags the pictures) and selects the article.</summary>
        private void OpenPane(string article)
        {
            object path = article, m = Type.Missing;
            _doc = _word.Documents.Open(ref path, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            // Showing the host form below raises the pane's Load, which scans and tags the
            // pictures.
            _pane = new FormulaRecognition(new PluginApplication(_word, new CustomTaskPaneCollection()), false, Ns) { Dock = DockStyle.Fill };
            _host.Controls.Add(_pane);
            _host.Show();
            // The whole article is selected because Add works on the pictures in the selection;
            // its message counts them.
            _doc.Content.Select();
        }

        private static void Click(Control pane, string text)
        {
            // Single throws unless exactly one button in the panel carries that text, so a renamed
            // button fails the test here.
            pane.Controls.Find("flowLayoutPanel1", true).Single().Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        /// <summary>Clicks the button; returns the texts of the message boxes it shows, closed as they come.</summary>
        private List<string> ClickAnswered(string text)
        {
            var messages = new List<string>();
            using (OnModal(box =>
            {
                // Progress forms are left alone; only message boxes are read and closed.
                if (box is ProcessForm) return;
                messages.Add(box.Controls[0].Controls.OfType<Label>().Single().Text);
                box.Close();
            }))
                Click(_pane, text);
            return messages;
        }

        /// <summary>The id of the tag the i-th picture or object of the article carries.</summary>
        private string Id(int i)
        {
            var tag = new ImageProperty();
            // InlineShapes is 1-based, as Word collections are; the tag is read back from the
            // shape's alternative text.
            tag.Deserialize(_doc.InlineShapes[i].AlternativeText);
            return tag.Id;
        }

        private DataGridView Grid(Control pane)
        {
            return pane.Controls.Find("dgvImage", true).OfType<DataGridView>().Single();
        }

        /// <summary>The grid's mouse event on its first row, as a click there raises it.</summary>
        private void RaiseOnFirstRow(string handler, EventArgs e)
        {
            DataGridView grid = _pane.Controls.Find("dgvImage", true).OfType<DataGridView>().Single();
            grid.CurrentCell = grid.Rows[0].Cells[2];
            // The protected handler is called by reflection on the grid, so the events the pane
            // listens to fire as if the row had been clicked, with column 2 as the current cell.
            typeof(DataGridView).GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { e });
        }

        private XElement SavedState()
        {
            // CustomXMLParts is 1-based, so [1] is the first part in the pane's namespace.
            return XElement.Parse(_doc.CustomXMLParts.SelectByNamespace(Ns)[1].XML);
        }

        [Fact]
        public void AddThenRecognise_TagsAndCopiesThePictures_AndStoresTheGatewaysLatexAndMathML()
        {
            LogIn();
            OpenPane(NewArticle("x^{2}+1", "y"));
            // Both pictures were in the selection and both were added.
            Assert.Equal(new[] { "当前选中2张图片，添加成功2张。" }, ClickAnswered("添加"));

            // The grid rows follow the order of the pictures in the article, keyed by the ids of
            // their tags.
            Assert.Equal(new[] { Id(1), Id(2) }, Grid(_pane).Rows.Cast<DataGridViewRow>().Select(r => r.Cells["ImageId"].Value));
            string dir = (string)SavedState().Attribute("documentDir");
            // The original picture is copied into originImage under its id.
            Assert.True(File.Exists(Path.Combine(dir, "originImage", Id(1) + ".jpg")));

            Click(_pane, "识别");
            string id = Id(2);
            // The second picture's comment "y" comes back from recognition as the LaTeX "$y$" and
            // as MathML holding <mi>y</mi>.
            Assert.Equal("$y$", File.ReadAllText(Path.Combine(dir, "result", id + "_Latex.xml")));
            Assert.Equal("<math xmlns=\"http://www.w3.org/1998/Math/MathML\"><mi>y</mi></math>", File.ReadAllText(Path.Combine(dir, "result", id + "_mathml.xml")));
            Assert.Equal("BigRealImg", (string)SavedState().Elements().Single(f => (string)f.Attribute("id") == id).Attribute("ResultdisplayType"));
            Assert.True(File.Exists(Path.Combine(dir, "resultImage", id + ".jpg")));
        }

        [Fact]
        public void Update_ReplacesThePictureByTheRecognisedEquation()
        {
            LogIn();
            OpenPane(NewArticle("x^{2}"));
            string id = Id(1);
            Click(_pane, "添加");
            Click(_pane, "识别");
            // 用户点选该行（图片列），再点“更新”
            RaiseOnFirstRow("OnCellMouseClick", new DataGridViewCellMouseEventArgs(2, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Click(_pane, "更新");

            Word.InlineShape equation = _doc.InlineShapes.Cast<Word.InlineShape>().Single();
            Assert.Equal(Word.WdInlineShapeType.wdInlineShapeEmbeddedOLEObject, equation.Type);
            // The equation object carries the tag id the picture had.
            Assert.StartsWith("FounderCES;id:" + id + ";", equation.AlternativeText);
            Assert.Equal("设/为公式\r", _doc.Content.Text);
            // After the update, the saved entry marks the picture as a formula.
            Assert.Equal("true", (string)SavedState().Elements().Single().Attribute("isFormula"));
        }

        [Fact]
        public void Delete_RemovesTheCheckedRow_FromTheGridAndTheSavedState()
        {
            // This test adds and deletes without logging in.
            OpenPane(NewArticle("y"));
            Click(_pane, "添加");
            Assert.Single(SavedState().Elements());

            Click(_pane, "删除");
            Assert.Empty(Grid(_pane).Rows);
            Assert.Empty(SavedState().Elements());
        }

        [Fact]
        public void ConsistencyCheck_ListsTheEquationWhosePictureDiffersFromItsData_AndFindsNoneAfterTheUpdate()
        {
            // 外部工具随加载项安装在 MathTypeEquation 目录下
            string tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MathTypeEquation");
            Directory.CreateDirectory(tool);
            // The four ".." steps climb from the test's output folder to the folder that holds
            // stubs.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/BinAndWMF2MathML/bin/Debug/net48")))
                File.Copy(file, Path.Combine(tool, Path.GetFileName(file)), true);
            OpenPane(NewEquationArticle());
            // One object was checked, and its picture (x) differs from its data (y).
            Assert.Equal(new[] { "共检查公式1个，不一致共1个, 均可直接更新。" }, ClickAnswered("一致性检查"));

            XElement entry = SavedState().Elements().Single();
            Assert.Equal(Id(1), (string)entry.Attribute("id"));
            Assert.Equal("OriginIsUpdatedDiff", (string)entry.Attribute("ResultdisplayType"));
            // The stored MathML holds the x of the picture, not the y of the object data.
            Assert.Contains("<mi>x</mi>", File.ReadAllText(Path.Combine((string)SavedState().Attribute("documentDir"), "result", Id(1) + "_mathml.xml")));

            // After updating the row, the picture and the data agree, so a second check finds no
            // difference.
            RaiseOnFirstRow("OnCellMouseClick", new DataGridViewCellMouseEventArgs(2, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
            Click(_pane, "更新");
            Assert.Equal(new[] { "共检查公式1个，没有发现不一致。" }, ClickAnswered("一致性检查"));
        }

        [Fact]
        public void PaneOpenedAgain_RestoresTheRowsAndResultsSavedInTheDocument()
        {
            LogIn();
            OpenPane(NewArticle("y"));
            Click(_pane, "添加");
            Click(_pane, "识别");

            // A second pane on the same document has to rebuild its rows from the saved state
            // alone.
            var again = new FormulaRecognition(new PluginApplication(_word, new CustomTaskPaneCollection()), false, Ns) { Dock = DockStyle.Fill };
            using (var form = new Form())
            {
                form.Controls.Add(again);
                form.Show();
                DataGridViewRow row = Grid(again).Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal(Id(1), row.Cells["ImageId"].Value);
                // The result cell holds the bytes of the saved result image.
                Assert.Equal(File.ReadAllBytes(Path.Combine((string)SavedState().Attribute("documentDir"), "resultImage", Id(1) + ".jpg")), row.Cells["RecognitResult"].Value);
            }
        }

        [Fact]
        public void FormulaButton_ShowsThePane_AndResizingItStoresItsDockPositionAndSize()
        {
            object path = NewArticle("y"), m = Type.Missing;
            _addIn.Word.Documents.Open(ref path, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m, ref m);
            JournalPlugIn plugin = PluginManager.pluginList.OfType<JournalPlugIn>().Single();
            // Sets the plug-in the ribbon acts on before its button is clicked.
            PluginRibbon._plugIn = plugin;   // another test's ribbon may have reset the shared plug-in
            ((JournalPluginRibbon)plugin.GetRibbon()).OnClickButton(new RibbonControl("FormRecognition"));
            CustomTaskPane pane = plugin.GetApplication().CesApplication.GetPane("公式识别");
            Assert.True(pane.Visible);
            // The stored width is the pane's 320; bumping the control's width afterwards raises
            // its resize handling, which stores the dock position and the size.
            pane.Width = 320;
            pane.Control.Width += 10;
            Assert.Equal("msoCTPDockPositionRight", BrabeDex.Common.FileSetting.GetSystemSetting("FormRecognitionDockPosition"));
            Assert.Equal("320", BrabeDex.Common.FileSetting.GetSystemSetting("FormRecognitionWidth"));
        }

        [Fact]
        public void EditingAResult_InsertsTheEditedEquation()
        {
            LogIn();
            OpenPane(NewArticle("x^{2}"));
            string id = Id(1);
            Click(_pane, "添加");
            Click(_pane, "识别");
            // A double click on the row opens the FormulaIntermForm editor with the recognised
            // LaTeX.
            RaiseOnFirstRow("OnCellDoubleClick", new DataGridViewCellEventArgs(2, 0));

            FormulaIntermForm editor = Application.OpenForms.OfType<FormulaIntermForm>().Single();
            TextBox latex = editor.Controls.OfType<TextBox>().Single();
            Assert.Equal("$x^{2}$", latex.Text);
            latex.Text = "$x^{3}$";
            // Inserting the edited LaTeX replaces the picture with an equation object and rewrites
            // the stored LaTeX file.
            editor.Controls.OfType<Button>().Single(b => b.Text == "插入").PerformClick();
            editor.Dispose();

            Word.InlineShape equation = _doc.InlineShapes.Cast<Word.InlineShape>().Single();
            Assert.Equal(Word.WdInlineShapeType.wdInlineShapeEmbeddedOLEObject, equation.Type);
            Assert.Equal("$x^{3}$", File.ReadAllText(Path.Combine((string)SavedState().Attribute("documentDir"), "result", id + "_Latex.xml")));
        }
    }
}
