/*
 * Static lookup tables that turn numeric task codes into user-facing Chinese text. A failure code
 * goes through ErrorMessages to a short reason, and that reason is the key into TipsMessage, which
 * returns a longer hint from tipsList. For example, code 24 gives 文档解密失败 and then tipsList[1].
 */
using System.Collections.Generic;

namespace Logic
{
    public static class PDFStrDefinition
    {
        /// <summary>
        /// Codes 11 and 21 mark the two stages in progress, and 1 and 2 the same stages finished.
        /// </summary>
        public static Dictionary<int, string> RightMessages = new Dictionary<int, string>
        {
            {0, "未处理"},
            {11, "抽取处理中"},
            {1, "抽取处理完成"},
            {21, "审校处理中"},
            {2, "审校处理完成"}
        };

                                        /// <summary>
                                        /// TipsMessage picks hints by position, so inserting or
                                        /// reordering entries here changes which hint each reason
                                        /// shows. This field must also stay above TipsMessage,
                                        /// because static initialisers run in textual order and
                                        /// TipsMessage would otherwise index a null list.
                                        /// </summary>
                                        public static List<string> tipsList = new List<string>()
                {
                    "审校失败，您添加的稿件可能是空文件或已转曲的文件（此类文件中的文字不具备文字属性所以提取不到内容），无法进行审校，建议您使用有内容的标准PDF文件进行审校",
                    "审校失败，您上传的稿件可能是加密文件，审校完成后无法生成审校结果，建议您解密后重新进行审校",
                    "审校结果生成失败",
                    "审校失败",

                    "审校失败，您上传的文件可能是通过书版软件排版的且含特殊字体的PDF文件，提取到的内容大多为乱码无法进行审校，建议您选择标准的PDF文件进行审校",
                    "审校失败，请上传少于100万个字符的稿件，或将大稿件拆分成多个小稿件进行审校",
                    "抽取处理失败",
                    "PDF转换失败",
                    "大样转换失败",
                    "接口请求异常"
                    // 各类错误码对应提示语句
                };


        /// <summary>
        /// Keys must match the ErrorMessages texts exactly; 接口异常 appears only here, not in
        /// ErrorMessages. Duplicate keys would make Add throw during type initialisation.
        /// </summary>
        public static Dictionary<string, string> TipsMessage = new Dictionary<string, string>
        {
            { "抽取处理失败", tipsList[6] },
            { "审校处理失败", tipsList[3] },
            { "文档解密失败", tipsList[1] },//建议解密后再重新审校\n 
            { "文档超出审校限制", tipsList[5] },//建议拆分后再重新审校\n 
            { "提取文档内容为空", tipsList[0] },//建议进行文档检查后再重新审校\n 
            { "稿件中特殊字符较多无法进行审校", tipsList[4] },//建议去除文档中重复率极高的字段后再重新审校\n 
            { "审校结果生成失败", tipsList[2] },//建议联系技术人员进行系统检查
            {"大样转换失败", tipsList[8] },
            {"PDF转换失败", tipsList[7] },
            { "加密的pdf文件审校后无法生成结果", tipsList[1] }, //建议解密后再重新审校\n 
            { "接口异常", tipsList[9] }
        };

        /// <summary>
        /// Code -1 maps to 任务失败, which has no TipsMessage key, so the two-step lookup finds no hint
        /// for it. Codes 24 and 10013 both end at tipsList[1].
        /// </summary>
        public static Dictionary<int, string> ErrorMessages = new Dictionary<int, string>()
        {
            {-1, "任务失败"},
            {12, "抽取处理失败"},
            {22, "审校处理失败"},

            {24, "文档解密失败"},           // 建议解密后再重新审校\n    
            {25, "文档超出审校限制"},       // 建议拆分后再重新审校\n   
            {26, "提取文档内容为空"},       // 建议进行文档检查后再重新审校\n   
            {10002, "稿件中特殊字符较多无法进行审校"},      // 建议去除文档中重复率极高的字段后再重新审校\n   
            {10009, "审校结果生成失败"},      // 建议联系技术人员进行系统检查

            { 10010,"大样转换失败" },
            { 10011, "PDF转换失败"},

            { 10013, "加密的pdf文件审校后无法生成结果" }
        };

        /// <summary>
        /// A separate 0–8 progress scale ordered by pipeline stage, with 7 meaning success and 8
        /// meaning failure.
        /// </summary>
        public static Dictionary<int, string> StatusContent = new Dictionary<int, string>
        {
            {0, "待处理"},
            {1, "解析中"},
            {2, "创建任务中"},
            {3, "抽取中"},
            {4, "审校中"},
            {5, "标注中"},
            {6, "报告生成中"},
            {7, "审校完成"},
            {8, "审校失败"}
        };
    }
}
