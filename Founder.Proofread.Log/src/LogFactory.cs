/*
 * Every call returns a new text-file logger; nothing is cached.
 */
using System.Web;
namespace Founder.Proofread.Log
{
	/// <summary>
	/// LogFactory 的摘要说明。
	/// </summary>
	public class LogFactory
	{
		public static ILog CreateLogger()
		{
		    return new LogFormatToText();      
		}
	}
}
