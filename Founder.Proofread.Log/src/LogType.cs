namespace Founder.Proofread.Log
{
	/// <summary>
	/// LogType 的摘要说明。
	/// </summary>
	public enum LogType
	{
		/// <summary>
		/// Only ExceptionLog and AppInfo are set by Logger; the text output ignores the type.
		/// </summary>
		DbException,
		ExceptionLog,
		WarningLog,
		AppInfo
	}
}
