namespace FrameWork.Logging
{
    /// <summary>
    /// Txt is the only implementation shown. Write receives an entry that is already fully
    /// formatted.
    /// </summary>
    internal interface ILog
    {
        /// <summary>
        /// 写记录
        /// </summary>
        /// <param name="str"></param>
        void Write(string str);
    }
}
