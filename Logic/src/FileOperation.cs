/*
 * Finds the folders that hold the plugin's output and opens result PDFs. GetPDFCache is the root
 * that the other folders derive from: it reads the SaveUrl setting, fills in a default under the
 * user's documents folder when the setting is empty, and returns its PDFCache subfolder, creating
 * each directory on demand. GetSaveFolder and GetDataFolder sit below that root. OpenPdf asks
 * GetPdfApp for a reader and, after the user agrees, falls back to opening the file through its
 * system association.
 */
using BrabeDex.Common;
using Founder.Proofread.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Logic
{
    public class FileOperation
    {
        public static string GetPDFCache()
        {
            string savePath = FileSetting.GetSetting("ReviewProperty", "SaveUrl");
            if (string.IsNullOrEmpty(savePath))
            {
                // The default root is a plugin-named folder under Personal, saved back to SaveUrl
                // so later calls reuse it.
                savePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), PluginName._pluginName);
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                FileSetting.SetSetting("ReviewProperty", "SaveUrl", savePath);
            }

            string filePath = Path.Combine(savePath, "PDFCache");
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }

            return filePath;
        }


        public static  string GetSaveFolder()
        {
            var _pdfCache = GetPDFCache();
       
            if (!Directory.Exists(_pdfCache))
            {
                Directory.CreateDirectory(_pdfCache);
            }

            // One folder per day with one folder per second below it, so two calls within the same
            // second share a folder.
            string _tempSavePath = Path.Combine(_pdfCache, DateTime.Now.ToString("yyyyMMdd"), DateTime.Now.ToString("HHmmss"));
            if (!Directory.Exists(_tempSavePath))
            {
                Directory.CreateDirectory(_tempSavePath);
            }
            return _tempSavePath;
        }

        public static string GetDataFolder()
        {
            // Holds the task cache files that DataHandle reads and writes.
            string dataCache = Path.Combine(GetPDFCache(),"DataCache");
            if (!Directory.Exists(dataCache))
            {
                Directory.CreateDirectory(dataCache);
            }

            return dataCache;
        }

        public static void OpenPdf(string pdfFile)
        {
            try
            {
                string installPath = GetPdfApp();
                // When no usable reader is found, the user sees a warning that depends on whether
                // .pdf has a file association and may cancel; continuing starts the PDF file
                // itself.
                if (string.IsNullOrEmpty(installPath) || !File.Exists(installPath))
                {
                    if (string.IsNullOrEmpty(FileStatus.GetFileOpenPath(".pdf")))
                    {
                        if (MessageBoxPC.Show("无法获取PDF阅读器安装路径，请检查是否正确安装，审校结果可能打开失败，是否继续？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (MessageBoxPC.Show("审校结果文件请使用福昕等专业PDF阅读器打开，以确保结果正确显示，是否继续打开？", MessageBoxButtons.YesNo, MessageBoxIcon.Question, true) == DialogResult.No)
                        {
                            return;
                        }
                    }

                    installPath = pdfFile;
                };

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = installPath;
                // Quoted so that a path with spaces reaches the reader as one argument.
                p.StartInfo.Arguments = string.Format("\"{0}\"", pdfFile);
                p.Start();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// A configured PDFAppPath wins when that file exists; otherwise the readers are tried in
        /// list order, and the first path found is returned, or an empty string when none is found.
        /// </summary>
        public static string GetPdfApp()
        {
            string pdfAppPath = string.Empty;
            string setPdfApp = FileSetting.GetSetting("ReviewProperty", "PDFAppPath");
            if (!string.IsNullOrEmpty(setPdfApp) && File.Exists(setPdfApp))
            {
                pdfAppPath = setPdfApp;
                return pdfAppPath;
            }

            List<string> lstApp = new List<string>();
            lstApp.Add("foxitreader.exe");    // 福昕
            lstApp.Add("FoxitReaderPlus.exe");
            lstApp.Add("foxitPhantom.exe");
            lstApp.Add("AcroRd32.exe");     // Adobe Acrobat Reader DC
            lstApp.Add("Acrobat.exe");     // Adobe Acrobat
            lstApp.Add("wps.exe");      // wps office
            foreach (var app in lstApp)
            {
                pdfAppPath = GetAppPath.GetApplicationspdfAppPath(app);
                if (!string.IsNullOrEmpty(pdfAppPath))
                {
                    break;
                }
            }

            return pdfAppPath;
        }

        public static string GetDocxRealName(string fileName)
        {
            return ShortDocxName(Path.GetFileName(fileName));
        }

        /// <summary>
        /// Removes every '%', so a%%b becomes ab.
        /// </summary>
        private static string UrlIllicitChar(string content)
        {
            string PATTERN = "[%]+";
            Regex r = new Regex(PATTERN);
            return r.Replace(content, "");
        }


        /// <summary>
        /// Names longer than 200 characters are cut from the front and keep their last 205
        /// characters, so a 250-character name loses its first 45.
        /// </summary>
        private static string ShortDocxName(string fileName)
        {
            int iMaxLengthName = 200;
            if (fileName.Length <= iMaxLengthName)
            {
                return fileName;
            }
            return fileName.Substring(Math.Max(0, fileName.Length - iMaxLengthName - 5));
        }

        /// <summary>
        /// Moves only when the target is absent and the source exists, so an existing target is
        /// never overwritten; errors are logged.
        /// </summary>
        public static void MoveFile(string oldFile, string newFile)
        {
            if (string.IsNullOrEmpty(oldFile) || string.IsNullOrEmpty(newFile))
            {
                return;
            }

            try
            {
                if (!File.Exists(newFile))
                {
                    if (File.Exists(oldFile))
                    {
                        File.Move(oldFile, newFile);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }
    }
}
