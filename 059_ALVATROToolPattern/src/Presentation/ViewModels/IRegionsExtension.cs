namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    using Prism.Regions;
    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// Prism Region扩展接口
    /// </summary>
    public interface IRegionsExtension : IExtension<ViewModel>
    {
        /// <summary>
        /// 获取region管理器
        /// </summary>
        /// <param name="owner">owner</param>
        IRegionManager GetRegionManager(ViewModel owner);
    }
}
