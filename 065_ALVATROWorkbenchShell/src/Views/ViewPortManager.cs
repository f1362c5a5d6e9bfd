using System.ComponentModel;
using System.Windows;

using Infragistics.Windows.DockManager;
using Infragistics.Windows.DockManager.Events;

using Microsoft.Practices.ServiceLocation;

using ALVATRO.ToolPattern;
using ALVATRO.Workbench.Shell.ViewModels;

namespace ALVATRO.Workbench.Shell.Views
{
	/// <summary>
	/// 用于提供对可停靠视图进行管理的<see cref="XamDockManager"/>。
	/// </summary>
	public class ViewPortManager : XamDockManager
	{
		/// <summary>
		/// 标识<see cref="IsDragging"/>依赖项的只读键。
		/// </summary>
		private static readonly DependencyPropertyKey IsDraggingPropertyKey = DependencyProperty.RegisterReadOnly("IsDragging", typeof(bool), typeof(ViewPortManager), new PropertyMetadata(false));

		/// <summary>
		/// 标识<see cref="IsDragging"/>依赖项。
		/// </summary>
		public static readonly DependencyProperty IsDraggingProperty = IsDraggingPropertyKey.DependencyProperty;

		/// <summary>
		/// 服务定位器。
		/// </summary>
		private readonly IServiceLocator serviceLocator;

		/// <summary>
		/// 获取一个值，指示是否正在拖拽视图。
		/// </summary>
		public bool IsDragging
		{
			// The value is only ever written through IsDraggingPropertyKey, so outside code can
			// read it but not set it.
			get { return (bool)GetValue(IsDraggingProperty); }
		}

		/// <summary>
		/// 获取用于停靠项目的容器。
		/// </summary>
		internal ContainerPane Container
		{
			get { return container; }
		}

		/// <summary>
		/// 用于停靠项目的容器。
		/// </summary>
		private readonly ContainerPane container = new ContainerPane();

		/// <summary>
		/// 初始化<see cref="ViewPortManager"/>类型的新示例。
		/// </summary>
		/// <param name="serviceLocator">服务定位器。</param>
		ViewPortManager(IServiceLocator serviceLocator)
		{
			// Fails on construction rather than at the first floating window, which is the only
			// place the locator is used.
			Requires.NotNull(serviceLocator, "serviceLocator");

			this.serviceLocator = serviceLocator;

			// Docked panes fill the manager, and floating windows follow the mouse as soon as a
			// drag begins.
			LayoutMode = DockedPaneLayoutMode.FillContainer;
			FloatingWindowDragMode = FloatingWindowDragMode.Immediate;
			// The container is linked to this manager and placed in the document area, so items
			// docked into it are treated as documents.
			DockManager.SetDockManager(container, this);
			DockManager.SetPaneLocation(container, PaneLocation.Document);
		}

		/// <summary>
		/// 初始化<see cref="ViewPortManager"/>类型的新示例。
		/// </summary>
		public ViewPortManager()
			: this(ServiceLocator.Current)
		{
		}

		/// <summary>
		/// 在拖动窗格开始之前变为激活状态时发生。
		/// </summary>
		/// <param name="args">包含事件数据的 <see cref="PaneDragStartingEventArgs"/>。</param>
		protected override void OnPaneDragStarting(PaneDragStartingEventArgs args)
		{
			// The base call runs first so that a handler can still set Cancel; the flag is raised
			// only for a drag that will really start.
			base.OnPaneDragStarting(args);
			if (args.Cancel == false)
				SetValue(IsDraggingPropertyKey, true);
		}

		/// <summary>
		/// 当拖拽结束的时候发生。
		/// </summary>
		/// <param name="args">包含事件数据的 <see cref="PaneDragEndedEventArgs"/>。</param>
		protected override void OnPaneDragEnded(PaneDragEndedEventArgs args)
		{
			// The flag is cleared before the base call, so handlers of the ended event already see
			// IsDragging as false. Clearing returns it to the default false.
			ClearValue(IsDraggingPropertyKey);
			base.OnPaneDragEnded(args);
		}

		/// <summary>
		/// 创建工具窗格。
		/// </summary>
		/// <returns>返回创建的窗格。</returns>
		protected override PaneToolWindow CreatePaneToolWindow()
		{
			// Each floating window is taken from the view model the locator resolves. If that view
			// is not a PaneToolWindow, null is returned.
			return serviceLocator.GetInstance<PaneWindowViewModel>().View as PaneToolWindow;
		}
	}
}
