using System.Collections.Generic;

namespace BrabeDex.Common
{
    /// <summary>
    /// 配置键名、默认审校项与审校类型对照
    /// </summary>
    public static class StringDefinition
    {
        #region 配置键名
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

        /// <summary>
        /// 图片审校（字符检查中的隐藏项）
        /// </summary>
        public static string ImageReviewTitleKey = "图片审校";

        #region 一键审校项（Word）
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
    }
}
