namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System.Windows.Media;

    /// <summary>
    ///   视图端口元数据
    /// </summary>
    public interface IViewPortMetadata
    {
        /// <summary>
        ///   视图端口ID，一个应用程序中必须保证此ID的唯一性
        /// </summary>
        string Id { get; }

        /// <summary>
        ///   视图的名称
        /// </summary>
        string ToolName { get; }

        /// <summary>
        ///   代表视图的图标
        /// </summary>
        ImageSource ToolIcon { get; }

        /// <summary>
        ///   视图所属的工程名称
        /// </summary>
        string ProjectName { get; }

        /// <summary>
        ///   视图的分组名称
        /// </summary>
        string ViewGroup { get; }

        /// <summary>
        ///   视图浏览的定位方式
        /// </summary>
        OpenLocation Location { get; }

        /// <summary>
        ///   允许关闭视图
        /// </summary>
        bool AllowClose { get; }
    }
}
