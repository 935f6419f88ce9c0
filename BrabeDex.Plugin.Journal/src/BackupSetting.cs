/*
 * Lets the user pick a backup folder and saves it in an XML config file kept under the user's
 * Documents folder. The constructor and the OK handler both make sure the AppData config exists,
 * copying it from the config shipped beside the assembly if it is missing, then parse it. The
 * constructor fills the path box from BackupFolderName, treating the literal "backup" as the
 * default folder under Temp. OK writes the box text back, and optionally IsWarning, then closes
 * only if that directory exists.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BrabeDex.BusinessLogic;
using BrabeDex.Common;
using FrameWork.Common;
using Microsoft.Office.Interop.Word;
using System.Xml.Linq;

namespace BrabeDex.Plugin.Journal
{
    public partial class BackupSetting : Form
    {
        private readonly static string pDocFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>
        /// Documents\&lt;plugin name&gt;\AppData\ holds the editable copy of the config.
        /// </summary>
        private readonly static string destPath = Path.Combine(pDocFolder, PluginName._pluginName + @"\AppData\");
        /// <summary>
        /// The default backup folder is the "backup" subfolder of this Temp folder.
        /// </summary>
        private readonly static string wordPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PluginName._pluginName + @"\Temp\");
        /// <summary>
        /// Word document the dialog was opened for; its Path seeds the folder browser.
        /// </summary>
        private Document _doc;
        public BackupSetting(Document doc)
        {
            InitializeComponent();
            _doc = doc;
            Assembly ass = Assembly.GetExecutingAssembly();

            //判断AppData中的配置文件是否存在，如果不存在创建该目录并把配置文件Copy到该目录下  20121119
            FileOperation.CreateDirectory(destPath);
            // The name is the assembly's file name without extension, plus ".Config" and
            // FileSuffix.Xml.
            string path = Path.Combine(destPath, Path.GetFileNameWithoutExtension(ass.CodeBase) + ".Config" + FileSuffix.Xml);         
            if (!File.Exists(path))
            {
                // On first run the shipped config is parsed and re-serialized into AppData.
                XDocument doc1 = XDocument.Parse(XmlOpration.FindContent(Path.Combine(Path.GetDirectoryName(ass.Location), Path.GetFileNameWithoutExtension(ass.CodeBase) + ".Config" + FileSuffix.Xml)));
                FileOperation.WriteFile(path, doc1.ToString());
            }

            XDocument configDoc = XDocument.Parse(XmlOpration.FindContent(path));
            // The stored literal "backup" means the default, shown as
            // Documents\<plugin>\Temp\backup\.
            if (configDoc.Element("Config").Element("BackupFolderName").Value.Equals("backup") == true)
            {
                this.DocPath.Text =System.IO.Path.Combine(wordPath, "backup\\");
                string SaveDocBakDir = wordPath + configDoc.Element("Config").Element("BackupFolderName").Value;
                if (System.IO.File.Exists(SaveDocBakDir) == false)
                {
                    FileOperation.CreateDirectory(SaveDocBakDir);
                }
            }
            else 
            {
                // Any other stored value is shown as the full folder path it holds.
                this.DocPath.Text = configDoc.Element("Config").Element("BackupFolderName").Value;
            }
        }

        private void SetPath_Click(object sender, EventArgs e)
        {
            string documentpath;
            //备份文件路径不存在时，赋值为文档路径
            if (System.IO.Directory.Exists(this.DocPath.Text))
            {
                documentpath = this.DocPath.Text;
            }
            else
            {
                documentpath = _doc.Path;
            }
            FolderBrowserDialog fb = new FolderBrowserDialog();
            fb.SelectedPath = documentpath;
            if (fb.ShowDialog() == DialogResult.OK)
            {
                // Cancelling the browser leaves the box unchanged.
                this.DocPath.Text = fb.SelectedPath;
            }
           
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void DocPath_TextChanged(object sender, EventArgs e)
        {

        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            Assembly ass = Assembly.GetExecutingAssembly();

            //判断AppData中的配置文件是否存在，如果不存在创建该目录并把配置文件Copy到该目录下  20121119
            FileOperation.CreateDirectory(destPath);
            // Same config path and first-run copy as in the constructor.
            string path = Path.Combine(destPath, Path.GetFileNameWithoutExtension(ass.CodeBase) + ".Config" + FileSuffix.Xml);
            if (!File.Exists(path))
            {
                XDocument doc1 = XDocument.Parse(XmlOpration.FindContent(Path.Combine(Path.GetDirectoryName(ass.Location), Path.GetFileNameWithoutExtension(ass.CodeBase) + ".Config" + FileSuffix.Xml)));
                FileOperation.WriteFile(path, doc1.ToString());
            }

            XDocument doc = XDocument.Parse(XmlOpration.FindContent(path));
            if (this.isBackUp_checkBox.Checked == true)
            {
                // An unchecked box leaves IsWarning as it was rather than resetting it.
                doc.Element("Config").Element("IsWarning").Value = "0";
            }
            // The path is saved before the existence check, so a missing folder is still written
            // even though the dialog stays open.
            doc.Element("Config").Element("BackupFolderName").Value = this.DocPath.Text;
            FileOperation.WriteFile(path, doc.ToString());
            if (!System.IO.Directory.Exists(this.DocPath.Text))
            {
                MessageBoxEx.Show("文件备份路径不存在，请重新设置。", MessageBoxButtons.OK, MessageBoxIcon.Warning, false);
                return;
            }
            this.Close();
        }

        private void bt_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without writing the config.
            this.Close();
        }

        private void BackupSetting_Load(object sender, EventArgs e)
        {

        }
    }
}
