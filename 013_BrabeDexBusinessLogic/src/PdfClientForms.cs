using System.Windows.Forms;

namespace BrabeDex.BusinessLogic
{
    // 以下窗体只有PDF客户端调用的成员，界面与功能待补充

    /// <summary>审校结果信息</summary>
    public class ReviewInfo : Form
    {
        public void SetReivewInfo(string time, string result, string error, bool isMult, bool hasResult)
        {
            Text = time;
        }
    }

    /// <summary>查重结果</summary>
    public class DupCheck : Form
    {
        public DupCheck(string dupFile, string fileName)
        {
        }
    }

    /// <summary>问题反馈</summary>
    public class Advice : Form
    {
        public Advice(object document, int type)
        {
        }
    }

    /// <summary>选择学科</summary>
    public class ChooseSubject : Form
    {
        public ChooseSubject(bool isPdf, bool isSave)
        {
        }
    }

    /// <summary>版本信息</summary>
    public class Version : Form
    {
        public bool updateVersion;

        public Version(bool isWord)
        {
        }
    }

    /// <summary>打开检索网页</summary>
    public class WebHandle
    {
        public WebHandle(string name, string text)
        {
        }

        public void Open(string content)
        {
        }
    }

    /// <summary>帮助</summary>
    public class HelpFeature
    {
        public void ClickHelpButton(string name)
        {
        }
    }
}
