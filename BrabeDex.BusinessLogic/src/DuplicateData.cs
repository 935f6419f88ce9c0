using System.Collections.Generic;

namespace BrabeDex.BusinessLogic
{
    /// <summary>
    /// 服务器返回的PDF查重句子
    /// </summary>
    public class PdfDupInfo
    {
        public string percDes;
        public int baseSentence;
        public int pindex;
        public int pageIndex;
        public string content;
        public string refPerc;
    }

    /// <summary>
    /// 查重报告中的一个基准句及其重复句
    /// </summary>
    public class ReportData
    {
        public string line, page, realityPage, lookup, raw, preContext, postContext;
        public int threshold;
        public List<DuplicateInfo> duplicateList = new List<DuplicateInfo>();
    }

    public class DuplicateInfo
    {
        public string line, page, realityPage, para, content, preContext, postContext;
        public int threshold;
    }
}
