namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    using Prism.Regions;

    /// <summary>
    /// Prism Region 扩展
    /// </summary>
    public interface IRegionAware
    {
        /// <summary>
        /// 从region中增加一个视图单元
        /// </summary>
        /// <param name="regionName">Region name</param>
        void Added(string regionName);

        /// <summary>
        /// 在region中移除一个视图单元
        /// </summary>
        /// <param name="regionName">Region name</param>
        void Removed(string regionName);
    }
}
