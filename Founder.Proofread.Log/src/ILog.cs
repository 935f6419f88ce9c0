namespace Founder.Proofread.Log
{
	/// <summary>
	/// ILOger 的摘要说明。
	/// </summary>
	public abstract class ILog
	{
		/// <summary>
		/// Abstract base despite the interface-style name; each implementation writes one entry.
		/// </summary>
		public abstract void LogWrite(LogEntry m_logentry);
	}
}
