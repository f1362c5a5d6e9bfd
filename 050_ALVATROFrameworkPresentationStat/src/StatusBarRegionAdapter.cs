/*
 * Hosts a Prism region in a WPF StatusBar so that registered view models appear as status bar
 * items sorted by an order number. The adapter creates a region where every view is active and
 * attaches a behavior. On attach, that behavior gives the StatusBar an items panel from
 * StatusBarResources and binds its ItemsSource to the behavior's own observable list. After that,
 * view models added to or removed from the region are checked for status bar metadata, reused or
 * wrapped as StatusBarItem elements, and inserted into or removed from that list at a position
 * chosen by order. A dictionary keeps each view model's element so removal can find it.
 */
namespace ALVATRO.Framework.Presentation.StatusBars
{
    using Prism.Regions;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    using ALVATRO.ToolPattern.Collections;
    using ALVATRO.ToolPattern.Presentation.StatusBars;
    using ALVATRO.ToolPattern.Presentation.ViewModels;

    public class StatusBarRegionAdapter : RegionAdapterBase<StatusBar>
    {
        public StatusBarRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, StatusBar regionTarget)
        {
        }

        protected override IRegion CreateRegion()
        {
            // Every view added to this region is active at once, so all status bar items show
            // together.
            return new AllActiveRegion();
        }

        protected override void AttachBehaviors(IRegion region, StatusBar regionTarget)
        {
            base.AttachBehaviors(region, regionTarget);
            // The behavior gets the StatusBar itself because it fills the control directly, which
            // leaves Adapt with nothing to do.
            region.Behaviors.Add(StatusBarRegionBehavior.BehaviorKey, new StatusBarRegionBehavior(regionTarget));
        }
    }

    internal class StatusBarRegionBehavior : RegionBehavior
    {
        /// <summary>
        /// Attached int holding each element's metadata order, read back by FindStatusBarItemIndex
        /// to choose insert positions.
        /// </summary>
        private static DependencyProperty ItemOrderProperty = DependencyProperty.RegisterAttached("ItemOrder", typeof(int), typeof(StatusBarRegionBehavior));

        internal const string BehaviorKey = "StatusBar";

        private readonly StatusBar target;

        /// <summary>
        /// Bound as the StatusBar's ItemsSource, so its sequence is the display order.
        /// </summary>
        private ObservableCollection<DependencyObject> statusBarItems = new ObservableCollection<DependencyObject>();

        /// <summary>
        /// Maps each view model to the element inserted for it, which may be a wrapper created in
        /// AdaptViewModel, so Remove can find it.
        /// </summary>
        private IDictionary<ViewModel, DependencyObject> viewModelMapping = new Dictionary<ViewModel, DependencyObject>();

        internal StatusBarRegionBehavior(StatusBar target)
        {
            this.target = target;
        }

        protected override void OnAttach()
        {
            this.Region.Views.CollectionChanged += this.OnRegionViewsCollectionChanged;
            this.AdaptControl();
        }

        private void AdaptControl()
        {
            StatusBarResources statusBarResources = new StatusBarResources();
            this.target.ItemsPanel = (ItemsPanelTemplate)statusBarResources["StatusBarItemsTempalte"];
            // A binding with a Source and no Path binds to the collection itself, so inserts and
            // removals show up in the StatusBar.
            Binding itemSourceBinding = new Binding();
            itemSourceBinding.Source = this.statusBarItems;
            this.target.SetBinding(ItemsControl.ItemsSourceProperty, itemSourceBinding);
        }

        private void OnRegionViewsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove change the items; other actions leave the list as it is.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.ExecuteAction(e.NewItems, this.Add);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.ExecuteAction(e.OldItems, this.Remove);
                    break;
            }
        }

        private void ExecuteAction(IEnumerable items, System.Action<ViewModel, IStatusBarMetadata> action)
        {
            foreach (object item in items)
            {
                // Items that are not view models, or whose view has no status bar metadata, are
                // skipped.
                var viewModel = item as ViewModel;
                if (viewModel != null)
                {
                    var metadata = StatusBarItems.GetMetadata(viewModel.View as FrameworkElement);
                    if (metadata != null)
                    {
                        action.Invoke(viewModel, metadata);
                    }
                }
            }
        }

        private void Add(ViewModel viewModel, IStatusBarMetadata metadata)
        {
            DependencyObject statusBarItem = AdaptViewModel(viewModel, metadata.Alignment, metadata.Order);
            // Inserting at the found index keeps the list sorted by order without re-sorting it.
            var index = FindStatusBarItemIndex(this.statusBarItems, metadata.Order);
            this.statusBarItems.Insert(index, statusBarItem);
            this.viewModelMapping[viewModel] = statusBarItem;
        }

        private void Remove(ViewModel viewModel, IStatusBarMetadata metadata)
        {
            // The indexer throws if the view model was never added through Add.
            var statusBarItem = this.viewModelMapping[viewModel];
            this.statusBarItems.Remove(statusBarItem);
            this.viewModelMapping.Remove(viewModel);
        }

        private DependencyObject AdaptViewModel(ViewModel viewModel, StatusBarItemAlignment alignment, int order)
        {
            FrameworkElement adapter = null;
            // Existing StatusBarItem or Separator views are used as they are; any other view
            // becomes the Content of a new StatusBarItem.
            if (viewModel.View is StatusBarItem || viewModel.View is Separator)
            {
                adapter = viewModel.View as FrameworkElement;
            }
            else
            {
                adapter = new StatusBarItem { Content = viewModel.View };
            }

            // Any alignment other than Left is treated as Right for both the alignment and the
            // dock side.
            adapter.HorizontalAlignment = alignment == StatusBarItemAlignment.Left ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            DockPanel.SetDock(adapter, alignment == StatusBarItemAlignment.Left ? Dock.Left : Dock.Right);
            adapter.SetValue(ItemOrderProperty, order);
            return adapter;
        }
        private int FindStatusBarItemIndex(IList<DependencyObject> list, int desiredOrder)
        {
            // Example: with orders [1, 3, 3, 5] and a desired order of 3, the first greater order
            // is at index 3, so the new item goes after the equal ones; with a desired order of 9,
            // nothing matches and Count (4) is returned, appending it.
            var index = list.FindIndex(item => (int)item.GetValue(ItemOrderProperty) > desiredOrder);
            if (index.Equals(-1))
            {
                return list.Count;
            }

            return index;
        }
    }
}
