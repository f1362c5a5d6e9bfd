/*
 * Keeps an AvalonDock DockingManager in step with the views of a Prism region. Each view-model
 * added to the region becomes a LayoutAnchorable, set up and placed from the dock metadata on its
 * view. A removed view's content is hidden if its layout is trackable, so it can be re-shown
 * later, and closed otherwise. Activation runs both ways between the region's ActiveViews or
 * IActiveAware view-models and the manager's active content, and region events from other threads
 * are re-run on the dispatcher. OnAttach must run first, because it subscribes the handlers and
 * creates the LayoutManager that ResetLayout and Dispose use.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using Prism.Regions;
using ALVATRO.Framework.Presentation.Docking.Layout;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Docking;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;

namespace ALVATRO.Framework.Presentation.Docking
{
    // A RegionBehavior that manages a DockingManager's content based on the views of the
    // associated region.
    //
    // In addition, this class will activate the view-model supporting the active content in
    // an AvalonDock region.  The behavior will remove any view from the region that becomes
    // closed (hidden permanently).
    internal class AvalonDockRegionBehavior :
        RegionBehavior, IDisposable
    {
        internal const string BehaviorKey = "AvalonDock";

        /// <summary>
        /// Private attached property that serves as the MultiBinding target for the icon. Its
        /// change callback copies the value the converter picks into the anchorable's own
        /// IconSource.
        /// </summary>
        private static readonly DependencyProperty IconSourceProperty = DependencyProperty.RegisterAttached(
            nameof(LayoutAnchorable.IconSource),
            typeof(ImageSource),
            typeof(AvalonDockRegionBehavior),
            new PropertyMetadata(OnIconSourcePropertyChanged));

        private readonly IPersonalizationService personalization;
        private readonly DockingManager target;
        /// <summary>
        /// Created in OnAttach and set back to null by Dispose, so LayoutManager returns null
        /// before attach and after disposal.
        /// </summary>
        private LayoutManager manager;

        public AvalonDockRegionBehavior(IPersonalizationService personalization, DockingManager target)
        {
            Requires.NotNull(personalization, nameof(personalization));
            Requires.NotNull(target, nameof(target));

            this.personalization = personalization;
            this.target = target;
        }

        internal DockingManager Target => this.target;

        internal ILayoutManager LayoutManager => manager;

        /// <summary>
        /// All region and DockingManager handlers are subscribed before the LayoutManager is
        /// created with a reference to this behavior.
        /// </summary>
        protected override void OnAttach()
        {
            Region.Views.CollectionChanged += OnRegionViewsCollectionChanged;
            Region.ActiveViews.CollectionChanged += OnRegionActiveVewsCollectionChanged;
            target.ActiveContentChanged += OnActiveContentChanged;
            target.LayoutChanging += OnLayoutChanging;
            target.LayoutChanged += OnLayoutChanged;
            manager = new LayoutManager(personalization, this);
        }

        /// <summary>
        /// LayoutChanging runs while the old LayoutRoot is still set, so the Updated handler is
        /// removed from the root that is about to be replaced.
        /// </summary>
        private void OnLayoutChanging(Object sender, EventArgs e)
        {
            LayoutRoot layout = target.Layout;
            if (layout != null)
                layout.Updated -= OnLayoutUpdated;
        }

        /// <summary>
        /// LayoutChanged runs once the new root is set, so Updated moves to it and state tracking
        /// follows the layout after a swap.
        /// </summary>
        private void OnLayoutChanged(Object sender, EventArgs e)
        {
            LayoutRoot layout = target.Layout;
            if (layout != null)
                layout.Updated += OnLayoutUpdated;
        }

        private void OnLayoutUpdated(Object sender, EventArgs e)
        {
            var items = new List<IDockingStateAware>();
            // The views are copied into a list first, so an OnDockingStateChanged handler that
            // changes Region.Views does not break the loop.
            items.AddRange(Region.Views.OfType<IDockingStateAware>());

            foreach (IDockingStateAware item in items)
            {
                LayoutAnchorable content = target.Content(item);
                if (content != null)
                {
                    // The checks run in order, so floating wins over every other state and a
                    // document pane wins over auto-hide. For example, content that isn't floating,
                    // sits in no document pane and is auto-hidden maps to AutoHide.
                    var state = content.IsFloating ? DockingState.Floating
                        : content.Parent is LayoutDocumentPane ? DockingState.Tabbed
                        : content.IsAutoHidden ? DockingState.AutoHide
                        : DockingState.Docked;

                    // The state last reported is stored on the anchorable itself, so a view is
                    // told only when its state actually changes, not on every layout update.
                    var current = Attached<DockingState?>.GetValue(content);
                    if (current != state)
                    {
                        Attached<DockingState?>.SetValue(content, state);
                        item.OnDockingStateChanged(state);
                    }
                }
            };
        }

        private void OnActiveContentChanged(Object sender, EventArgs e)
        {
            // ActiveContent is the view-model, because Add sets each anchorable's Content to its
            // model.
            if (target.ActiveContent is ViewModel content)
            {
                LayoutAnchorable anchor = target.Content(content);
                // The LastActive stamp is what Remove and ResetLayout sort by when they pick the
                // next or the most recent content.
                if (anchor != null)
                    LayoutContentMetadata.GetMetadata(anchor).LastActive = DateTime.Now;

                // Region.Activate raises an ActiveViews change that calls Activate back, so the
                // call is skipped when the region already lists this view as active.
                if (Region.ActiveViews.Contains(content))
                    return;

                Region.Activate(content);
            }
        }

        // Ensure that CollectionChanged updates occur on the dispatcher thread
        // since AvalonDock is a DispatcherObject.
        private void OnRegionViewsCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (target.CheckAccess())
            {
                // Only Add and Remove are handled, and only for ViewModel items. Replace, Move and
                // Reset change nothing in the docking layout.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (ViewModel item in e.NewItems.OfType<ViewModel>()) Add(item);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        foreach (ViewModel item in e.OldItems.OfType<ViewModel>()) Remove(item);
                        break;
                }
            }
            else
            {
                // Invoke is synchronous, so the region's change has reached the DockingManager by
                // the time the off-thread caller continues.
                target.Dispatcher.Invoke(new NotifyCollectionChangedEventHandler(OnRegionViewsCollectionChanged), sender, e);
            }
        }

        // Ensure that CollectionChanged updates occur on the dispatcher thread
        // since AvalonDock is a DispatcherObject.
        private void OnRegionActiveVewsCollectionChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            if (target.CheckAccess())
            {
                // Only added or replacing items are activated. A view leaving ActiveViews does not
                // deactivate its content.
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        foreach (ViewModel item in e.NewItems.OfType<ViewModel>()) Activate(item);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        foreach (ViewModel item in e.NewItems.OfType<ViewModel>()) Activate(item);
                        break;
                }
            }
            else
            {
                target.Dispatcher.Invoke(new NotifyCollectionChangedEventHandler(OnRegionActiveVewsCollectionChanged), sender, e);
            }
        }

        // Assumes that the caller is on the dispatcher thread.
        private void Add(ViewModel model)
        {
            // The view must be a DependencyObject with Dock metadata attached. Otherwise the add
            // fails with an ArgumentNotValid exception and nothing is placed.
            if (model.View is DependencyObject view)
            {
                IDockMetadata metadata = Dock.GetMetadata(view);
                if (metadata != null)
                {
                    Add(model, metadata);
                    return;
                }
            }
            throw ExceptionBuilder.ArgumentNotValid(nameof(model), Messages.Error_MissingMetadata);
        }

        private void Add(ViewModel model, IDockMetadata metadata)
        {
            // The steps run in order: the options are checked against the default state, existing
            // content is reused or new content made, the flags and bindings are set, and then the
            // content is placed.
            Validate(metadata);

            LayoutAnchorable content = GetContent(model, metadata);

            Initialize(content, metadata);

            Add(model, content);
        }

        private static void Validate(IDockMetadata metadata)
        {
            // With no DefaultLayout there is nothing to check. Options of None pass every check in
            // both helpers.
            ILayout layout = metadata.DefaultLayout;
            if (layout != null)
            {
                switch (layout.State)
                {
                    case DockingState.Docked:
                        // Docked needs only one of Docked or AutoHide, while AutoHide needs both
                        // flags. For example, options of AutoHide alone pass for Docked, but fail
                        // for AutoHide because AutoHide & (Docked|AutoHide) is not equal to
                        // Docked|AutoHide.
                        ValidateAny(metadata.Options, DockingOptions.Docked | DockingOptions.AutoHide, DockingState.Docked);
                        break;
                    case DockingState.Tabbed:
                        ValidateAll(metadata.Options, DockingOptions.Tabbed, DockingState.Tabbed);
                        break;
                    case DockingState.AutoHide:
                        ValidateAll(metadata.Options, DockingOptions.Docked | DockingOptions.AutoHide, DockingState.AutoHide);
                        break;
                    case DockingState.Floating:
                        ValidateAll(metadata.Options, DockingOptions.Floating, DockingState.Floating);
                        break;
                    default:
                        throw ExceptionBuilder.NotSupported();
                }
            }
        }

        private static void ValidateAll(DockingOptions options, DockingOptions expected, DockingState state)
        {
            if (((options & expected) != expected) && (options != DockingOptions.None))
                throw ExceptionBuilder.InvalidOperation(Messages.Error_InvalidDockingState, state, options);
        }

        private static void ValidateAny(DockingOptions options, DockingOptions expected, DockingState state)
        {
            if (((options & expected) == DockingOptions.None) && (options != DockingOptions.None))
                throw ExceptionBuilder.InvalidOperation(Messages.Error_InvalidDockingState, state, options);
        }

        private LayoutAnchorable GetContent(ViewModel model, IDockMetadata metadata)
        {
            // The id is the ContentId that ties a view to its anchorable. It is the key for
            // finding hidden content to reuse.
            String id = LayoutName.Generate(model, metadata);

            // If layout is tracked we need to check if the content is hidden and opt in to track layout
            ILayout layout = metadata.DefaultLayout;
            // Trackable content was hidden rather than closed when it was removed. Reusing it by
            // id lets the view come back where the user last left it.
            if ((layout != null) && layout.Trackable)
            {
                LayoutAnchorable content = target.Hidden(id);
                if (content != null)
                    return content;
            }

            // Otherwise just create new content
            return CreateContent(id);
        }

        private static LayoutAnchorable CreateContent(String contentId)
        {
            // New content carries only its id here. Its title, flags and placement come later from
            // Initialize and Add.
            return new LayoutAnchorable() { ContentId = contentId };
        }

        /// <summary>
        /// Initializes the content from the specified metadata
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="metadata">The metadata.</param>
        private static void Initialize(LayoutAnchorable content, IDockMetadata metadata)
        {
            Binding title = new Binding(nameof(IDockMetadata.Title)) { Source = metadata };
            // The title is bound to the metadata rather than copied, so it follows the metadata's
            // Title property through the binding.
            BindingOperations.SetBinding(content, LayoutAnchorable.TitleProperty, title);

            // In order to show an active icon we need at least one of the icons to be non-null
            if ((metadata.Icon != null) || (metadata.ActiveIcon != null))
            {
                Binding icon = new Binding(nameof(IDockMetadata.Icon)) { Source = metadata };
                Binding activeIcon = new Binding(nameof(IDockMetadata.ActiveIcon)) { Source = metadata };
                Binding isActive = new Binding(nameof(LayoutContent.IsActive)) { Source = content };
                Binding isCurrent = new Binding(nameof(LayoutContent.IsSelected)) { Source = content };

                // The converter reads its values by position: IsActive at 0, IsSelected at 1, Icon
                // at 2 and ActiveIcon at 3. Reordering these Add calls breaks the icon choice.
                var images = new MultiBinding();
                images.Bindings.Add(isActive);
                images.Bindings.Add(isCurrent);
                images.Bindings.Add(icon);
                images.Bindings.Add(activeIcon);
                images.Converter = new ActiveImageConverter();
                BindingOperations.SetBinding(content, IconSourceProperty, images);
            }
            content.CanClose = metadata.AllowClose;
            // Each Can* flag mirrors one DockingOptions bit. CanMove is false only when no options
            // are set at all.
            content.CanFloat = (metadata.Options & DockingOptions.Floating) == DockingOptions.Floating;
            // Allowing the item to be completely hidden loses the layout information and located child view-models.
            content.CanHide = false;
            content.CanAutoHide = (metadata.Options & DockingOptions.AutoHide) == DockingOptions.AutoHide;
            content.CanDocked = (metadata.Options & DockingOptions.Docked) == DockingOptions.Docked;
            content.CanTabbed = (metadata.Options & DockingOptions.Tabbed) == DockingOptions.Tabbed;
            content.CanMove = (metadata.Options != DockingOptions.None);

            // Set the metadata and default layout as attached properties for other consumers.
            Dock.SetMetadata(content, metadata);
            // The default layout fills the LayoutContentMetadata that Add reads to choose where
            // and how to insert the content.
            Initialize(content, metadata.DefaultLayout, LayoutContentMetadata.GetMetadata(content));
        }

        /// <summary>
        /// Initializes the content from the specified layout
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="layout">The layout.</param>
        /// <param name="metadata">The metadata.</param>
        private static void Initialize(LayoutAnchorable content, ILayout layout, LayoutContentMetadata metadata)
        {
            if (layout != null)
            {
                // DockingState selects the insert method in Add, and Trackable later decides
                // between hiding and closing in Remove and OnContentClosing.
                metadata.DockingState = layout.State;
                metadata.Trackable = layout.Trackable;
                // Only the Persistent track option marks the layout as persistent. Any other option
                // keeps it tracked in memory only.
                metadata.Persistent = (layout.TrackOption == TrackOption.Persistent);

                // Both property sets are applied whatever the state. Either may be null and is
                // then skipped.
                Initialize(content, layout.DockingProperties, metadata);
                Initialize(content, layout.FloatingProperties, metadata);
            }
        }

        // Initializes the content from the docking properties
        private static void Initialize(LayoutAnchorable content, IDockingProperties properties, LayoutContentMetadata metadata)
        {
            if (properties != null)
            {
                // Position, path and tab order are kept only in the metadata. The
                // AvalonDock.Insert* calls in Add consume them.
                metadata.DockingPosition = properties.Position;
                metadata.DockingPath = properties.Path;
                metadata.TabOrder = properties.TabOrder;
            }
        }

        // Initializes the content from the floating properties
        private static void Initialize(LayoutAnchorable content, IFloatingProperties properties, LayoutContentMetadata metadata)
        {
            if (properties != null)
            {
                // Only the bounds that were supplied are set. The others keep the anchorable's
                // current values.
                if (properties.Left.HasValue) content.FloatingLeft = properties.Left.Value;
                if (properties.Top.HasValue) content.FloatingTop = properties.Top.Value;
                if (properties.Width.HasValue) content.FloatingWidth = properties.Width.Value;
                if (properties.Height.HasValue) content.FloatingHeight = properties.Height.Value;

                metadata.ResizeMode = properties.ResizeMode;
                content.AllowsTransparency = properties.AllowsTransparency;
            }
        }

        // Assuming the caller is on the DispatcherThread
        private void Add(ViewModel model, LayoutAnchorable content)
        {
            // Connec the view model to the content and 
            // restore the last layout state.
            content.Content = model;
            // Reused hidden content is shown again where AvalonDock left it. Fresh content is
            // inserted according to the DockingState stored by Initialize, and any other state
            // throws NotImplemented.
            if (content.IsHidden)
            {
                content.Show();
                AttachRegion(model, content);
            }
            else
            {
                LayoutContentMetadata metadata = LayoutContentMetadata.GetMetadata(content);
                switch (metadata.DockingState)
                {
                    case DockingState.Docked:
                        AvalonDock.InsertDocked(content, target, metadata.DockingPosition, metadata.DockingPath);
                        break;
                    case DockingState.Tabbed:
                        AvalonDock.InsertTabbed(content, target, metadata.TabOrder);
                        break;
                    case DockingState.AutoHide:
                        AvalonDock.InsertAutoHide(content, target, metadata.DockingPosition, metadata.DockingPath);
                        break;
                    case DockingState.Floating:
                        AvalonDock.InsertFloating(content, target);
                        break;
                    default:
                        throw ExceptionBuilder.NotImplemented();
                }
                AttachRegion(model, content);
            }
        }

        private void AttachRegion(ViewModel model, LayoutAnchorable content)
        {
            // Closing can veto or turn a close into a hide. Closed and Hiding share one handler
            // that takes the view out of the region.
            content.Closing += OnContentClosing;
            content.Closed += OnContentHidingClosed;
            content.Hiding += OnContentHidingClosed;

            if (model is IActiveAware aware)
                aware.IsActiveChanged += OnAwareActiveChanged;
        }

        private void DetachRegion(ViewModel model, LayoutAnchorable content)
        {
            // This removes exactly what AttachRegion added, before Remove or ResetLayout hides or
            // closes the content. Those calls then don't re-enter OnContentHidingClosed for a view
            // the region is already dropping.
            content.Closing -= OnContentClosing;
            content.Closed -= OnContentHidingClosed;
            content.Hiding -= OnContentHidingClosed;

            if (model is IActiveAware aware)
                aware.IsActiveChanged -= OnAwareActiveChanged;

            // Clearing Content unlinks the view-model from the anchorable, so the content no
            // longer refers to a view that has left the region.
            content.Content = null;
        }

        private void Remove(ViewModel model)
        {
            LayoutAnchorable anchor = target.Content(model);
            if (anchor != null)
            {
                DetachRegion(model, anchor);

                // If the content is tracked we hide it so it 
                // can be re-shown in case the item is re-added.
                if (LayoutContentMetadata.GetMetadata(anchor).Trackable)
                {
                    // Trackable content returns here, so the code below that picks the next active
                    // content runs only for closed content or content that wasn't found.
                    anchor.Hide(true);
                    return;
                }
                // Otherwise we want to close the content as it
                // will never be re-created again.
                else
                {
                    anchor.Close();
                }
            }

            if (ReferenceEquals(target.ActiveContent, model))
            {
                // Try select the next most recently active layout content for activation.
                List<LayoutAnchorable> contents = new List<LayoutAnchorable>();
                // Visible contents are sorted by LastActive, oldest first. The loop walks from the
                // newest and prefers content in a document pane, then falls back to the newest of
                // any. For example, with tabbed A at stamp 1 and docked B at stamp 2, A is
                // activated.
                contents.AddRange(target.Content()
                                        .Where((LayoutAnchorable c) => !c.IsHidden)
                                        .OrderBy((LayoutAnchorable c) => LayoutContentMetadata.GetMetadata(c).LastActive));

                if (contents.Count > 0)
                {
                    for (int i = contents.Count - 1; i >= 0; i--)
                    {
                        if (contents[i].Parent is LayoutDocumentPane)
                        {
                            model = contents[i].Content as ViewModel;
                            if (model != null)
                            {
                                Activate(model);
                                return;
                            }
                        }
                    }
                    model = contents[contents.Count - 1].Content as ViewModel;
                    if (model != null)
                        Activate(model);
                }
            }
        }

        // Determines if the model should allow closing
        private void OnContentClosing(Object sender, CancelEventArgs e)
        {
            if (sender is LayoutAnchorable anchor)
            {
                // An ICloseAware view-model can refuse the close, and then nothing else happens.
                if (anchor.Content is ICloseAware aware)
                    e.Cancel = !aware.CanClose();

                if (e.Cancel)
                    return;

                // Take control of the container closing
                if (LayoutContentMetadata.GetMetadata(anchor).Trackable)
                {
                    // For trackable content the close is cancelled and turned into a hide. The
                    // anchorable survives with its layout, and the view is then removed from the
                    // region through the Hiding handler.
                    e.Cancel = true;
                    anchor.Hide(true);
                }
            }
        }

        private void OnContentHidingClosed(Object sender, EventArgs e)
        {
            if (sender is LayoutAnchorable anchor)
            {
                if (anchor.Content is ViewModel model)
                {
                    // Detaching first removes this handler and the others, so any hide or close
                    // that follows from Region.Remove cannot re-enter it.
                    DetachRegion(model, anchor);
                    Region.Remove(model);

                    if (model is ICloseAware aware)
                    {
                        // AfterClose runs after the view has already left the region. The return
                        // also skips recording the container index for these view-models.
                        aware.AfterClose();
                        return;
                    }
                }

                // Only Hiding passes CancelEventArgs, and Closed does not. The current index in
                // the parent is kept so that a later Show can put the content back in the same
                // slot.
                if (e is CancelEventArgs)
                {
                    ILayoutGroup group = anchor.Parent as ILayoutGroup;
                    if (group != null)
                        anchor.PreviousContainerIndex = group.IndexOfChild(anchor);
                }
            }
        }

        private void Activate(ViewModel model)
        {
            LayoutAnchorable content = target.Content(model);
            if (content != null)
            {
                // Auto-hidden content is first toggled out of auto-hide, so activating it leaves
                // it pinned in the layout rather than in its side flyout.
                if (content.IsAutoHidden)
                    content.ToggleAutoHide();

                if (content.IsActive)
                    return;

                // IsActive is set later through the dispatcher queue, after the current handler
                // returns. The IsActive check above reflects the state at call time, not when the
                // queued action runs.
                target.Dispatcher.InvokeAsync(() => content.IsActive = true);
            }
        }

        private void OnAwareActiveChanged(Object sender, EventArgs e)
        {
            if (sender is IActiveAware aware)
            {
                // Only a change to active is acted on. A view-model turning inactive leaves the
                // docking layout alone.
                if (aware.IsActive &&
                    sender is ViewModel model)
                {
                    if (target.CheckAccess())
                    {
                        Activate(model);
                    }
                    else
                    {
                        target.Dispatcher.Invoke(() => Activate(model));
                    }
                }
            }
        }

        internal void ResetLayout()
        {
            if (target.CheckAccess())
            {
                // Content is collected oldest-active first, so re-adding in that order inserts the
                // most recently active view last.
                LayoutAnchorable[] items = target.Content()
                    .OrderBy((LayoutAnchorable c) => LayoutContentMetadata.GetMetadata(c).LastActive)
                    .ToArray();

                var views = new List<ViewModel>();
                for (int i = 0; i < items.Length; i++)
                {
                    if (items[i].Content is ViewModel view)
                    {
                        views.Add(view);
                        // Detaching before manager.Initialize keeps the handlers from treating the
                        // rebuild as the user closing or hiding views.
                        DetachRegion(view, items[i]);
                    }
                }

                manager.Initialize(target);

                // Each view goes back through the full Add path, so it is placed again from its
                // dock metadata. A view that has lost its metadata throws here.
                foreach (ViewModel view in views)
                    Add(view);
            }
            else
            {
                target.Dispatcher.Invoke(ResetLayout);
            }
        }

        public void Dispose()
        {
            // Unsubscribe from events.
            if (Region != null)
            {
                Region.Views.CollectionChanged -= OnRegionViewsCollectionChanged;
                Region.ActiveViews.CollectionChanged -= OnRegionActiveVewsCollectionChanged;
            }
            target.ActiveContentChanged -= OnActiveContentChanged;

            if (manager != null)
            {
                // Disposing and clearing manager means LayoutManager returns null from here on.
                manager.Dispose();
                manager = null;
            }
        }

        // Updates the AvalonDock content icon from the given image source..
        private static void OnIconSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is LayoutAnchorable content)
                content.IconSource = e.NewValue as ImageSource;
        }

        private class ActiveImageConverter : IMultiValueConverter
        {
            public Object Convert(Object[] values, Type targetType, Object parameter, CultureInfo culture)
            {
                if ((values != null) &&
                    (values.Length == 4) &&
                    (values[0] is Boolean) &&
                    (values[1] is Boolean))
                {
                    // When the content is active or selected, ActiveIcon is used, falling back to
                    // Icon if it is null; otherwise Icon is used. For example, IsActive false,
                    // IsSelected true, Icon a and ActiveIcon null gives a.
                    return ((Boolean)values[0]) || ((Boolean)values[1])
                        ? (values[3] ?? values[2])
                        : values[2];
                }
                // Values of the wrong count or type give UnsetValue, so the binding falls back
                // instead of showing a wrong icon.
                return DependencyProperty.UnsetValue;
            }

            public Object[] ConvertBack(Object value, Type[] targetTypes, Object parameter, CultureInfo culture)
            {
                // The icon binding runs one way only, so converting back is not supported.
                throw ExceptionBuilder.NotSupported();
            }
        }
    }
}
