/*
 * Holds only the Operation enum naming logged user actions.
 */
namespace BrabeDex.Common
{
    public class LogMessage
    {
        /// <summary>
        /// 操作类型
        /// </summary>
        public enum Operation
        {
            CLICK = 0,
            /// <summary>
            /// Numbering continues from CLICK, so this is 1 and USER_RETIRE is 2.
            /// </summary>
            UPDATE_SETTING,
            USER_RETIRE
        }
    }
}
