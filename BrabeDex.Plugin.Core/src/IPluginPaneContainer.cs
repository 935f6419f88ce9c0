using System;

namespace BrabeDex.Plugin.Core
{
    /// <summary>
    /// 自定义任务窗格接口类
    /// </summary>
    public interface IPluginPaneContainer
    {
        /// <summary>
        /// 将任务窗格添加到容器中
        /// </summary>
        /// <param name="type">要添加的类型.</param>
        /// <param name="pane">要添加的窗格.</param>
        void Add(Type type, IPane pane);

        /// <summary>
        /// 运行自定义任务窗格.
        /// </summary>
        void Run();

        /// <summary>
        /// 运行自定义任务单例窗格.
        /// </summary>
        /// <param name="type">要运行的类型.</param>
        void Run(Type type);
    }
}
