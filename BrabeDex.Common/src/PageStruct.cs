/*
 * Pairs a mark's sequential page with its printed page number.
 */
namespace BrabeDex.Common
{
    /// <summary>
    /// 标记所在的顺序页码与实际（页面上印的）页码
    /// </summary>
    public struct PageStruct
    {
        public int orderPage;
        public int realityPage;
    }
}
