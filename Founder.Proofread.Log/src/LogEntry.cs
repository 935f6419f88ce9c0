/*
 * A serializable record of one log message with its time and category. ToString renders it as a
 * dashed separator line, a DateTime line and the content, each followed by a newline.
 */
using System;
using System.Text;
namespace Founder.Proofread.Log
{
	 
	/// <summary>
	/// LogEntry 的摘要说明。
	/// </summary>
	[Serializable]
	public class LogEntry
	{
		private DateTime m_datetime;
		private string m_logcontent;
		private LogType m_logtype;

		public DateTime Datetime
		{
			get{return m_datetime;}
			set{m_datetime=value;}
		}
		public string LogContent
		{
			get{return m_logcontent;}
			set{m_logcontent=value;}
		}
		public LogType Logtype
		{
			get{return m_logtype;}
			set{m_logtype=value;}
		}
		
		/// <summary>
		/// Logtype is not part of the rendered text, and the date uses the current culture's
		/// default format.
		/// </summary>
		public override string ToString()
		{
			StringBuilder strlog = new StringBuilder();
			strlog.Append("--------------------------------------------------------------------------------------------------");
			strlog.Append(Environment.NewLine);
			strlog.Append("DateTime：" + this.Datetime.ToString());
			strlog.Append(Environment.NewLine);
			strlog.Append(this.LogContent);
			strlog.Append(Environment.NewLine);

			return strlog.ToString();
		}
	}
}
