namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using System.Windows;

    /// <summary>
    /// The main window and its display mode; subscribe to Started before startup, or the event is
    /// missed.
    /// </summary>
    public interface IShell
    {
        /// <summary>
        ///   当前View的模式
        /// </summary>
        DisplayMode CurrentMode { get; }

        /// <summary>
        ///   根容器
        /// </summary>
        Window Root { get; }

        /// <summary>
        /// 启动后发生
        /// </summary>
        event EventHandler Started;

        /// <summary>
        /// 当前模式发送变化时发生
        /// </summary>
        event EventHandler CurrentModeChanged;
    }
}
