/*
 * Four integer counters for one formula consistency run; Reset zeroes all of them together before
 * a new run starts.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 公式一致性检查的计数：检查总数、不一致数、需人工确认数、可直接更新数
    /// </summary>
    public class FormulaCheckNum
    {
        public int checkCount;
        public int recogCount;
        public int updateCount;
        public int totalCount;

        public void Reset()
        {
            checkCount = recogCount = updateCount = totalCount = 0;
        }
    }
}
