namespace ALVATRO.ToolPattern.Presentation.Docking
{
    using System.Windows;

    /// <summary>
    /// Floating window geometry; a null Top, Left, Height or Width leaves that value unset.
    /// </summary>
    public interface IFloatingProperties
    {
        /// <summary>
        /// 浮动位置距离顶部像素
        /// </summary>
        double? Top { get; }

        /// <summary>
        /// 浮动位置距离左边界的像素
        /// </summary>
        double? Left { get; }

        /// <summary>
        /// 由此视图浮动设置的高
        /// </summary>
        double? Height { get; }

        /// <summary>
        /// 由此视图浮动设置的宽
        /// </summary>
        double? Width { get; }

        /// <summary>
        ///    表示是否有物理形状
        /// </summary>
        ResizeMode ResizeMode { get; }

        /// <summary>
        /// A value indicating if the window is transparent
        /// </summary>
        bool AllowsTransparency { get; }
    }
}
