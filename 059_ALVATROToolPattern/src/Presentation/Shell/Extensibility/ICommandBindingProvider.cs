namespace ALVATRO.ToolPattern.Presentation.Shell.Extensibility
{
    using System.Collections.Generic;
    using System.Windows.Input;

    /// <summary>
    ///   可命令绑定的视图提供者接口
    /// </summary>
    public interface ICommandBindingProvider
    {
        /// <summary>
        /// 命令绑定集合
        /// </summary>
        IEnumerable<CommandBinding> CommandBindings { get; }
    }
}
