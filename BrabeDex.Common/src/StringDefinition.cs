/*
 * Process-wide tables shared by the add-in: settings key names, default check selections, limits,
 * and maps between check names, service type names and result lists. Every member is a public
 * static field that is neither const nor readonly, so any code can reassign or edit it at run time
 * and all readers see the change. Pipe-separated strings list the available items and the subset
 * checked by default. For a PDF check, reviewType maps a display name to a service name,
 * pdfReviewType folds that into a result list, and resultWeight gives that list's position: 错别字 →
 * wrongWord → 字符检查 → 2.
 */
using System.Collections.Generic;

namespace BrabeDex.Common
{
    /// <summary>
    /// 配置键名、默认审校项与审校类型对照
    /// </summary>
    public static class StringDefinition
    {
        /// <summary>
        /// 公式识别预处理图片信息时置为true：需要向窗格发送刷新消息
        /// </summary>
        public static bool IsSendRefreshMessage = false;

        #region 配置键名
        /// <summary>
        /// Renaming a value here changes the key looked up, so settings stored under the old name
        /// are no longer found.
        /// </summary>
        public static string UserType = "UserType";
        public static string SystemPropertyKey = "SystemProperty";
        public static string ItemsKey = "ProofreadItems";
        public static string ItemsCheckKey = "ProofreadItemsCheck";
        public static string CharsKey = "CharsTypes";
        public static string CharsCheckKey = "CharsTypesCheck";
        public static string PoliticsCheckKey = "PoliticsTypesCheck";
        public static string KnowledgesKey = "KnowledgeTypes";
        public static string KnowledgesCheckKey = "KnowledgeTypesCheck";
        public static string FormatsKey = "FormatTypes";
        public static string FormatsCheckKey = "FormatTypesCheck";
        public static string PDFItemsCheckKey = "PDFItemsCheck";
        public static string PDFLimitKey = "PDFLimit";
        public static string PDFSplitLimitKey = "PDFSplitLimit";
        public static string ReviewTextTypeKey = "ReviewTextType";
        public static string ReviewRefTypeKey = "ReviewRefType";
        public static string IsAddressModifiable = "IsAddressModifiable";
        public static string LimitChars = "LimitChars";
        public static string ShieldingFunction = "ShieldingFunction";
        public static string AutoUpdateKey = "AutoUpdate";
        public static string BeforeUpdateDocPath = "BeforeUpdateDocPath";
        public static string UpdateStatus = "UpdateStatus";
        public static string UpdateApp = "UpdateApp";
        public static string UpdateVersionKey = "UpdateVersion";
        public static string IgnoreVersionKey = "IgnoreVersion";
        public static string VersionUpdatePathKey = "VersionUpdatePath";
        #endregion

        #region 期刊审校
        /// <summary>
        /// 体例检查结果与编号检查结果在文档自定义XML中的命名空间
        /// </summary>
        public static string StyleNameSpace = "http://www.brabedex.com/style";
        public static string SerialCheckNameSpace = "http://www.brabedex.com/serialCheck";
        /// <summary>
        /// 字词符号审校类型（全部、默认勾选）
        /// </summary>
        public static string allReviewStr = "错别字|标点符号|量和单位|千分位检查|敏感词|连接符号检查|全半角检查|四分空检查|非法字符检查";
        /// <summary>
        /// Pipe-separated default-checked subset of allReviewStr: its first three items.
        /// </summary>
        public static string checkReview = "错别字|标点符号|量和单位";
        /// <summary>
        /// 知识检查的审校项
        /// </summary>
        public static string[] historySubject = { "历史纪年" };
        /// <summary>
        /// Single-item arrays, one per knowledge check, whose names are also keys in reviewType.
        /// </summary>
        public static string[] place = { "地名" };
        public static string[] citation = { "引文" };
        public static string[] extraSubject = { "领导人讲话检查" };
        #endregion

        /// <summary>
        /// 图片审校（字符检查中的隐藏项）
        /// </summary>
        public static string ImageReviewTitleKey = "图片审校";

        #region 一键审校项（Word）
        /// <summary>
        /// proofreadItemsStr and jourProofreadItemsStr hold the same eight items; the journal
        /// default adds 参考文献 to the two general defaults.
        /// </summary>
        public static string proofreadItemsStr = "字词符号|学术名词|大纲检查|图片检查|引用检查|元数据检查|版面要素|参考文献";
        public static string checkProofStr = "字词符号|学术名词";
        public static string jourProofreadItemsStr = "字词符号|学术名词|大纲检查|图片检查|引用检查|元数据检查|版面要素|参考文献";
        public static string jourCheckProofStr = "字词符号|学术名词|参考文献";
        #endregion

        /// <summary>
        /// 按钮id与显示名称，生成菜单时填写
        /// </summary>
        public static Dictionary<string, string> IdLables = new Dictionary<string, string>();

        #region PDF 审校类型
        /// <summary>
        /// 字符检查、知识检查提交给服务端的类型名
        /// </summary>
        public static string textCheckType = "textCheck";
        public static string konwledgeCheckType = "knowledgeCheck";

        /// <summary>
        /// 审校项名称 -> 服务端类型名
        /// </summary>
        public static Dictionary<string, string> reviewType = new Dictionary<string, string>
        {
            { "错别字", "wrongWord" },
            { "标点符号", "punctuation" },
            { "数字用法", "number" },
            { "量和单位", "unit" },
            { "敏感词", "sensitive" },
            { "领导人讲话检查", "leaderSpeech" },
            { "历史纪年", "history" },
            { "地名", "place" },
            { "引文", "citation" },
        };

        /// <summary>
        /// 服务端统计名 -> 结果列表名
        /// </summary>
        public static Dictionary<string, string> pdfReviewType = new Dictionary<string, string>
        {
            { "logicCheck", "逻辑检查" },
            { "wrongWord", "字符检查" },
            { "punctuation", "字符检查" },
            { "number", "字符检查" },
            { "unit", "字符检查" },
            { "sensitive", "政治性错误检查" },
            { "leaderSpeech", "政治性错误检查" },
            { "history", "知识检查" },
            { "place", "知识检查" },
            { "citation", "知识检查" },
            { "docsim", "上下文查重" },
        };

        /// <summary>
        /// 结果列表名 -> 显示顺序
        /// </summary>
        public static Dictionary<string, int> resultWeight = new Dictionary<string, int>
        {
            { "逻辑检查", 1 },
            { "字符检查", 2 },
            { "政治性错误检查", 3 },
            { "知识检查", 4 },
            { "上下文查重", 5 },
            { "格式检查", 6 },
        };
        #endregion

        #region 期刊字词符号检查
        public static string JournalReviewpropertyKey = "ReviewProperty";
        public static string JournalWordicCheckKey = "JournalWordicCheck";

        /// <summary>
        /// 结果超过此数时只显示部分，超过加载数时先加载部分
        /// </summary>
        public static int ResultsDisplayLimit = 5000;
        /// <summary>
        /// With 3500 results only the load limit is passed, so data arrives in parts; with 6000 the
        /// display limit is passed as well.
        /// </summary>
        public static int LoadDataLimit = 2000;
        /// <summary>
        /// 导出时逐个计算行号的标记数上限
        /// </summary>
        public static int ExportLimit = 3000;

        /// <summary>
        /// 字词符号窗格各页签包含的检查类型
        /// </summary>
        public static List<string> journalWrong = new List<string> { "错别字" };
        /// <summary>
        /// Each check type belongs to one tab: the six lists together cover all nine items of
        /// allReviewStr plus 其他.
        /// </summary>
        public static List<string> journalMark = new List<string> { "标点符号", "连接符号检查", "全半角检查" };
        public static List<string> journalUnit = new List<string> { "量和单位", "四分空检查" };
        public static List<string> journalThoud = new List<string> { "千分位检查" };
        public static List<string> journalSentive = new List<string> { "敏感词" };
        /// <summary>
        /// 其他 has no entry in allReviewStr but has feedback number 10 in typeDict.
        /// </summary>
        public static List<string> journalOther = new List<string> { "非法字符检查", "其他" };

        /// <summary>
        /// 格式类检查：选中时显示建议规则
        /// </summary>
        public static List<string> formatSubject = new List<string> { "千分位检查", "连接符号检查", "全半角检查", "四分空检查" };

        /// <summary>
        /// 检查类型 -> 误报反馈的错误类型编号
        /// </summary>
        public static Dictionary<string, int> typeDict = new Dictionary<string, int>
        {
            { "错别字", 1 }, { "标点符号", 2 }, { "量和单位", 3 }, { "千分位检查", 4 }, { "敏感词", 5 }, { "连接符号检查", 6 },
            { "全半角检查", 7 }, { "四分空检查", 8 }, { "非法字符检查", 9 }, { "其他", 10 }, { "学术名词", 11 },
        };
        #endregion
    }
}
