namespace ALVATRO.ToolPattern.Presentation.ViewModels
{
    using ALVATRO.ToolPattern.ComponentModel;

    /// <summary>
    /// 扩展元数据
    /// </summary>
    public interface IMetadataExtension : IExtension<ViewModel>
    {
        /// <summary>
        /// 获取元数据
        /// </summary>
        /// <typeparam name="TMetadata">元数据</typeparam>
        /// <param name="owner">元数据拥有者</param>
        TMetadata GetMetadata<TMetadata>(ViewModel owner);
    }
}
