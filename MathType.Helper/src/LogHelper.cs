/*
 * Keeps a text log by rewriting the whole file on each entry: Log reads any existing content, adds
 * a line break and the new text, and writes it all back, while Del removes the file so the next
 * Log starts fresh.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace MathType.Helper
{
    public   class LogHelper
    {
        public static void Del(string sfile)
        {
            // A missing file is skipped, so repeated calls do nothing.
            if(File.Exists(sfile))
            {
                File.Delete(sfile);
            }
        }
        public   static void Log(string sfile, string sinfo)
        {
            StringBuilder sb = new StringBuilder("");
            // On the first call no separator is added, so the file holds only sinfo.
            if (File.Exists(sfile))
            {
                FileStream fs = new FileStream(sfile, FileMode.Open);
                byte[] bytes = new byte[fs.Length];
                fs.Seek(0, SeekOrigin.Begin);                 
               
                fs.Read(bytes, 0, (int)fs.Length);
                // Reading and writing both use Encoding.Default, so text this method wrote decodes
                // the same way.
                Decoder deCoder = Encoding.Default.GetDecoder();                 
                char[] chars = new char[deCoder.GetCharCount(bytes, 0, bytes.Length)];                 
                deCoder.GetChars(bytes, 0, bytes.Length, chars, 0);                 
                 sb.Append(chars);
                 sb.Append("\r\n");
                fs.Close();
            }
            sb.Append(sinfo);
            // FileMode.Create truncates the file, which is why the old content was read into sb
            // first.
            FileStream f = new FileStream(sfile, FileMode.Create);
            //实例化一个字节流对象。创建文件并写入数据．
            byte[] bys = System.Text.Encoding.Default.GetBytes(sb.ToString());
            f.Write(bys, 0, bys.Length);
            f.Flush();
            f.Close();
        }
      
    }


     
     
}
