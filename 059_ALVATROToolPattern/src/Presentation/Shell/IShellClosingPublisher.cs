/*
 * Exposes ShellClosing with CancelEventArgs, so handlers can set Cancel to object to closing.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using System.ComponentModel;

    /// <summary>
    ///   关闭提交信息接口
    /// </summary>
    public interface IShellClosingPublisher
    {
        event EventHandler<CancelEventArgs> ShellClosing;
    }
}
