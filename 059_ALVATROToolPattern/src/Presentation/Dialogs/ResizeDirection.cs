namespace ALVATRO.ToolPattern.Presentation.Dialogs
{
    /// <summary>
    ///   调整窗口尺寸方向
    /// </summary>
    public enum ResizeDirection
    {
        /// <summary>
        ///   左边
        /// </summary>
        Left,

        /// <summary>
        ///   顶部
        /// </summary>
        Top,

        /// <summary>
        ///   右边
        /// </summary>
        Right,

        /// <summary>
        ///   底部
        /// </summary>
        Bottom,

        /// <summary>
        ///   左上
        /// </summary>
        TopLeft,

        /// <summary>
        ///   右上
        /// </summary>
        TopRight,

        /// <summary>
        ///   左下
        /// </summary>
        BottomLeft,

        /// <summary>
        ///   右下
        /// </summary>
        BottomRight
    }
}
