/*
 * Static entry points that turn an exception or a text message into a LogEntry and pass it to the
 * logger from LogFactory. Each call builds a fresh logger and entry, stamps the local time, and
 * swallows any failure so a failed write does not reach the caller.
 */
using System;

namespace Founder.Proofread.Log
{
	/// <summary>
	/// Logger 日志类
	/// </summary>
	public class Logger
	{ 
		/// <summary>
		/// 记录异常信息
		/// </summary>
		public static void LogException(System.Exception e)
		{
			// Exceptions that lack a source or a message are skipped without writing anything.
			if (string.IsNullOrEmpty(e.Source)||string.IsNullOrEmpty(e.Message))
				return;
			try
			{    
				ILog logger = LogFactory.CreateLogger();
				LogEntry logentry = new LogEntry();
				logentry.Datetime = DateTime.Now;
				logentry.Logtype =LogType.ExceptionLog;
                                // The content is four labelled lines: message, stack trace, source
                                // and data, each followed by a newline.
                                System.Text.StringBuilder strbu = new System.Text.StringBuilder();
                                strbu.Append("异常信息：" + e.Message);
                                strbu.Append(Environment.NewLine);
                                strbu.Append("异常堆栈：" + e.StackTrace);
                                strbu.Append(Environment.NewLine);
                                strbu.Append("异常源头：" + e.Source);
                                strbu.Append(Environment.NewLine);
                                strbu.Append("异常数据：" + e.Data);
                                strbu.Append(Environment.NewLine);
				logentry.LogContent= strbu.ToString();
				
				logger.LogWrite(logentry);
				
			}
			catch{}
		}		
		 
		/// <summary>
		///记录信息日志
		/// </summary>
		public static void LogAppInfo(string strLogContent)
		{   
			try
			{
				ILog logger = LogFactory.CreateLogger();  
				
				LogEntry logentry = new LogEntry();
				logentry.Datetime = DateTime.Now;
				logentry.Logtype= LogType.AppInfo;
				logentry.LogContent = strLogContent;
				logger.LogWrite(logentry);
			}
			catch{}
		}
		
	}
}
