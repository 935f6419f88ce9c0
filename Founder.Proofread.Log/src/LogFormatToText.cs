/*
 * Appends rendered log entries to Logger.txt in the folder from LogCommon.GetAppDirectory, and
 * leaves the file read-only between writes.
 */
using System;
using System.IO;
using System.Web;
 


namespace Founder.Proofread.Log
{
	/// <summary>
	/// LogFormatToText 的摘要说明。
	/// </summary>
	public class LogFormatToText : ILog
	{
		public override void LogWrite(LogEntry m_logentry)
		{
			WriteFile(m_logentry.ToString());
		}

		private void WriteFile(string strContent)
		{
			string strlogfilePath = LogCommon.GetAppDirectory()+"Logger.txt";
			   
			try
			{
				// The read-only flag is cleared first because SetFileReadOnly set it after the
				// previous write.
				DelFileReadOnly(strlogfilePath);
				//日志文件大于20M  重新创建
				if (File.Exists(strlogfilePath))
				{
					FileInfo fileinfo = new FileInfo(strlogfilePath);
					// 20971520 is 20 × 1024 × 1024 bytes; once the file is larger, it is deleted
					// and the write below starts a new one.
					if (fileinfo.Length > 20971520)
						File.Delete(strlogfilePath);
				}
				DelFileReadOnly(strlogfilePath);
				
				// The file is opened in append mode with GB2312 encoding; any failure in this
				// block is swallowed and the entry is lost.
				StreamWriter objSw = new StreamWriter(strlogfilePath,true, System.Text.Encoding.GetEncoding("gb2312"));
				objSw.Write(strContent);
				objSw.Flush();
				objSw.Close();
			}
			catch (Exception)
			{
			}
			SetFileReadOnly(strlogfilePath);
		}

		public void DelFileReadOnly(string strFilePath)
		{
		    FileInfo myFilelogger = new FileInfo(strFilePath);
		    if (myFilelogger.Attributes.ToString().IndexOf("ReadOnly") != -1)
		    {
		        myFilelogger.Attributes = FileAttributes.Normal | FileAttributes.Archive;
		    }
		}

		public void SetFileReadOnly(string strFilePath)
		{
		    FileInfo myFilelogger = new FileInfo(strFilePath);
		    if (myFilelogger.Attributes.ToString().IndexOf("ReadOnly") == -1)
		    {
		        myFilelogger.Attributes = FileAttributes.ReadOnly | FileAttributes.Archive;
		    }
		}
	}
}
