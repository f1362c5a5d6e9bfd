namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    using System;
    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// 扩展接口
    /// </summary>
    public interface IExtensionFactory
    {
        /// <summary>
        /// 扩展类型
        /// </summary>
        Type[] ExtensionTypes { get; set; }

        /// <summary>
        /// 创建扩展
        /// </summary>
        /// <param name="extensionType">扩展类型</param>
        /// <returns>扩展</returns>
        IExtension<ViewModel> CreateExtension(Type extensionType);
    }
}
