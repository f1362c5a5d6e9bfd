namespace ALVATRO.ToolPattern.Presentation.Shell
{
    using System;
    using System.ComponentModel;
    using Prism.Regions;

    /// <summary>
    ///   通过视图端口启动一个视图，控制视图的加载、关闭、激活等细节，控制的单位一视图的分组为主，
    ///   也就是说视图端口在初始化的时候需要指定视图关联的视图组，相同视图组的视图仅允许同时存在一个视图，
    ///   当然视图组的优先级会更高
    /// </summary>
    public interface IViewPort : IRegionManager, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        ///   获取视图的信息，这些数据可以通过视图元数组获取
        /// </summary>
        IViewPortMetadata Metadata { get; }

        /// <summary>
        ///   视图端口正在关闭
        /// </summary>
        event CancelEventHandler Closing;

        /// <summary>
        ///   视图端口关闭后
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        ///   视图端口中没有内容时触发
        /// </summary>
        event EventHandler Empty;

        /// <summary>
        ///   激活当前视图
        /// </summary>
        void Activate();

        /// <summary>
        ///   在此视图上增加一个命令模型
        /// </summary>
        /// <param name="commandModel">命令模型</param>
        void AddCommand(IRoutedCommandModel commandModel);

        /// <summary>
        ///   移除此视图上的一个命令模型
        /// </summary>
        /// <param name="commandModel">命令模型</param>
        void RemoveCommand(IRoutedCommandModel commandModel);

        /// <summary>
        /// 视图中是否有内容
        /// </summary>
        bool HasContent { get; }
    }
}
