using System;
using System.Linq;

using Microsoft.Office.Interop.Word;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 已封装事件对象
    /// </summary>
    #region 已封装事件对象

    public interface IPluginApplication
    {
        /// <summary>
        /// 当前应用程序.
        /// </summary>
        PluginApplication CesApplication { get; }

    }

    /// <summary>
    /// Wod 插件的事件处理
    /// </summary>
    public interface IPluginEvent
    {
        /// <summary>
        /// 应用程序启动 
        /// 同等于_ApplicationEvents4.NewDocument,当新文档被创建时发生 
        /// 同等于 Open，如果一个已有文档被打开了
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        /// <returns>true:成功,false:失败</returns>
        bool Startup(object sender, EventArgs e);


        /// <summary>
        /// Shutdown Word外壳后关闭;
        /// 同等与_ApplicationEvents4.Quit,若Word退出，该方法被执行
        /// Specify Word terminates, and this method executes
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event params</param>
        /// <returns>true:成功,false:失败</returns>
        bool Shutdown(object sender, EventArgs e);

        /// <summary>
        /// Called when a document is opened in the host application.
        /// </summary>
        /// <param name="document">The opened document.</param>
        /// <returns>true:成功,false:失败</returns>
        /// <remarks>host application = Word</remarks>
        bool DocumentOpen(Document document);

        /// <summary>
        /// 文档行数、字数或字符数发生更改。
        /// 同等于DocumentChange时发生
        /// A change in the number of lines, words, or characters in a document.Occurs when the DocumentChange event 
        /// on the UIDocument interface is triggered.
        /// The DocumentChange event occurs any time a document is changed. 
        /// Changes include insertions or deletions of text 
        /// as well as applying formatting changes to existing text in a document.
        /// This event occurs when a change in a document causes the display of text to change. 
        /// The event does not occur when a change is made that does not affect the formatting of text 
        /// in the document, such as using the Format Painter to copy style from one portion of a document and apply it to another portion of the document.
        /// if you open a document in a new window or activate a hidden window containing the document.
        /// ignores updates to fields, links, or headers and footers.
        /// </summary>
        /// <returns>true:成功,false:失败</returns>
        bool DocumentChange();

        /// <summary>
        /// 文档即将开始保存
        /// 同等于_ApplicationEvents4.DocumentBeforeSave
        /// 保存之前，用于保存不同格式【ZIP压缩文件，QDOC文件】的文档及元数据文件[DocInfo类型数据，xml文件]
        /// </summary>
        /// <param name="document">当前正在操作的文档</param>
        /// <param name="saveAsUI">
        /// 保存方式,如果是false,则是通过'另存为|SaveAs...'的方式保存,否则是通过'保存Save|SaveAll'按钮进行保存.
        /// 注意:saveAsUI不可修改,请使用cancel参数取消保存
        /// </param>
        /// <param name="cancel">是否取消保存</param>
        /// <returns>true:成功,false:失败</returns>
        bool DocumentBeforeSave(Document document, ref bool saveAsUI, ref bool cancel);

        /// <summary>
        /// 文档即将开始关闭
        /// 同等于_ApplicationEvents4.DocumentBeforeClose
        /// 关闭文档前触发
        /// </summary>
        /// <param name="document">当前正在操作的文档</param>
        /// <param name="cancel">是否取消关闭文档</param>
        /// <returns>true:成功,false:失败</returns>
        bool DocumentBeforeClose(Document document, ref bool cancel);

        /// <summary>
        /// 当前选择发生改变时触发
        /// 同等于_ApplicationEvents4.WindowSelectionChange
        /// 用于定位当前鼠标在什么标签内, 在笔录文档主界面显示标签翻译信息
        /// </summary>
        /// <param name="selection">当前选择的对象</param>
        void WindowSelectionChange(Selection selection);

        /// <summary>
        /// 当窗口被激活后触发的事件
        /// 同等于_ApplicationEvents4.WindowActivate
        /// </summary>
        /// <param name="Doc">当前被激活的文档</param>
        /// <param name="Wn">当前被激活的窗口</param>
        void Application_WindowActivate(Document Doc, Microsoft.Office.Interop.Word.Window Wn);

        /// <summary>
        /// 鼠标右击后触发的事件
        /// </summary>
        /// <param name="Sel">当前鼠标右击的区域对象</param>
        /// <param name="Cancel">是否不弹出框</param>
        void Application_WindowBeforeRightClick(Selection Sel, ref bool Cancel);

        /// <summary>
        /// Called before a double-click is handled in a window, with the same shape as
        /// Application_WindowBeforeRightClick. Cancel is passed by ref, so whatever value the
        /// implementation leaves in it is what the caller reads after the call returns. Leave it
        /// untouched to keep the caller's value.
        /// </summary>
        void Application_WindowBeforeDoubleClick(Selection Sel, ref bool Cancel);

        /// <summary>
        /// Receives the key value as a plain int, and no mapping from keys to actions is part of
        /// this contract. Unlike Startup, Shutdown and the document handlers, it returns void, so
        /// the caller gets no success or failure flag back. Any failure must be handled inside the
        /// implementation.
        /// </summary>
        void RunShutcuts(int keyBoardValue);
        /// <summary>
        /// 触发linux系统的消息事件统一由client进行处理 
        /// </summary>
        /// <param name="nIId">消息Id</param>
        /// <param name="param">消息参数，可以是个json字符串</param>
        void HandMsg(int nIId, string param);

        /// <summary>
        /// Takes the same (Document, Window) pair as Application_WindowActivate and follows the
        /// naming of _ApplicationEvents4.WindowSize. It returns void, so the caller cannot learn
        /// whether the resize was handled.
        /// </summary>
        void Application_WindowSize(Document Doc, Microsoft.Office.Interop.Word.Window Wn);
        /// <summary>
        /// Mirrors Application_WindowActivate with the same parameters and follows the naming of
        /// _ApplicationEvents4.WindowDeactivate. Implementations that set up state on activation
        /// can undo it here. Nothing in this interface states the order in which the two calls
        /// arrive.
        /// </summary>
        void Application_WindowDeactivate(Document Doc, Microsoft.Office.Interop.Word.Window Wn);
    }
    #endregion

    /// <summary>
    /// 提供插件的主要功能
    /// </summary>
    public interface IPlugin
    {

        /// <summary>
        /// 初始化插件.
        /// </summary>
        /// <param name="pluginApplication">当前word
        ///         <seealso cref="IPluginApplication"/>实现类.</param>
        void Initialize(IPluginApplication pluginApplication);

        /// <summary>
        /// 获取IPluginApplication. 
        /// default will return IPluginApplication.
        /// </summary>
        /// <returns><seealso cref="IPluginApplication"/> object.</returns>
        IPluginApplication GetApplication();

        /// <summary>
        /// 获取IPluginEvent. 
        /// </summary>
        /// <returns><seealso cref="IPluginEvent"/> object.</returns>
        IPluginEvent GetEvent();


        /// <summary>
        /// 获取IPluginRibbon
        ///  </summary>
        /// <returns><seealso cref="IPluginRibbon"/> object.</returns>
        IPluginRibbon GetRibbon();
    }


}
