namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.Windows.Media;

    /// <summary>
    ///   描述DockingView准入契约元数据
    /// </summary>
    public interface IDockMetadata
    {
        /// <summary>
        ///   放置在容器的标签头
        /// </summary>
        string Title { get; }

        /// <summary>
        ///   激活放置容器的标签头图标
        /// </summary>
        ImageSource Icon { get; }

        /// <summary>
        ///   激活状态放置在容器的标签头第二图标
        /// </summary>
        ImageSource ActiveIcon { get; }

        /// <summary>
        /// 描述DockingView的停靠行为
        /// </summary>
        DockingOptions Options { get; }

        /// <summary>
        ///   允许关闭停靠
        /// </summary>
        bool AllowClose { get; }

        /// <summary>
        /// Layout used when no saved layout applies.
        /// </summary>
        ILayout DefaultLayout { get; }

        /// <summary>
        /// A false result marks this metadata as unusable.
        /// </summary>
        bool Validate();
    }
}
