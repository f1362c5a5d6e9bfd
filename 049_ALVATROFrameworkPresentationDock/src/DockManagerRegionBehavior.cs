/*
 * Connects a region's view collection to a dock manager, so that each view model added to the
 * region is shown in its own content pane and each one removed has its pane closed and released.
 * Adding a model reads the dock metadata attached to its view, builds and configures a pane,
 * places it by docking state, and records the model-to-pane pair in a dictionary that every later
 * lookup uses. Activation runs both ways: region activation focuses the pane, and pane focus
 * activates the region view. Pane closing is routed through the region, so the pane teardown
 * happens in Remove. Work arriving from other threads is marshalled to the dock manager's
 * dispatcher first.
 */
namespace ALVATRO.Framework.Presentation.Docking
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Data;
  using Infragistics.Windows.DockManager;
  using Infragistics.Windows.DockManager.Events;
  using ALVATRO.Framework.Presentation.Docking.Layout;
  using ALVATRO.ToolPattern;
  using ALVATRO.ToolPattern.Personalization;
  using Microsoft.Practices.Prism.Regions;
  using ALVATRO.ToolPattern.Presentation;
  using ALVATRO.ToolPattern.Presentation.Docking;
  using ALVATRO.ToolPattern.Presentation.ViewModels;

  public class DockManagerRegionBehavior : RegionBehavior, IDisposable, ITiledDocumentArea
  {
    internal const string BehaviorKey = "DockManager";
    /// <summary>
    /// Watches ContentPane.PaneLocation on single panes, so that models implementing
    /// IDockingStateAware hear about moves.
    /// </summary>
    private static readonly DependencyPropertyDescriptor PaneLocationDescriptor;
    private readonly IPersonalizationService personalization;
    private readonly XamDockManager target;
    private readonly DocumentContentHost document;
    private readonly IServiceProvider provider;
    /// <summary>
    /// One pane per view model; it is filled in AttachRegion and emptied in DetachRegion, and it is
    /// the only link from a model to its pane.
    /// </summary>
    private readonly Dictionary<ViewModel, ContentPane> mappings;
    private LayoutManager manager;
    /// <summary>
    /// The split pane that holds tiled document panes; it stays null until the first document pane
    /// is inserted in tiled mode, and each insertion passes it in and stores the result.
    /// </summary>
    private SplitPane tiledPane;
    /// <summary>
    /// Static, so the value read from configuration and any later TiledMode assignment apply to
    /// every instance and to the static CreatePane.
    /// </summary>
    private static bool tiledMode = false;
    private Orientation defaultOrientation;

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="DockManagerRegionBehavior"/> class.
    /// </summary>
    /// <param name="personalization">The personalization.</param>
    /// <param name="target">The target.</param>
    public DockManagerRegionBehavior(IPersonalizationService personalization, XamDockManager target)
    {
      Requires.NotNull(personalization, "personalization");
      Requires.NotNull(target, "target");

      this.personalization = personalization;
      this.target = target;

      // An existing DocumentContentHost in the dock manager is reused; otherwise a new one becomes
      // its content.
      var host = target.Content as DocumentContentHost;
      if (host == null)
      {
        host = new DocumentContentHost();
        target.Content = host;
      }
      this.document = host;

      // Panes and groups come from the dock manager when it can supply services, else from the
      // nested provider that creates new instances.
      this.provider = (target as IServiceProvider) ?? new ServiceProvider();

      this.mappings = new Dictionary<ViewModel, ContentPane>();

      // Runs now, so the root layout follows the tiled mode in effect at construction; changing
      // TiledMode later does not rebuild it.
      this.Initialize(host);
    }

    static DockManagerRegionBehavior()
    {
      PaneLocationDescriptor = DependencyPropertyDescriptor.FromProperty(ContentPane.PaneLocationProperty, typeof(ContentPane));

      string tiledModeSetting = System.Configuration.ConfigurationManager.AppSettings["TiledMode"];
      // Only the exact, case-sensitive text "true" turns tiled mode on; a missing key or any other
      // value leaves it off.
      if (tiledModeSetting != null && tiledModeSetting.Equals("true"))
      {
          tiledMode = true;
      }
    }

    /// <summary>
    /// Use the Tiled Mode in Dock Framework.
    /// </summary>
    public bool TiledMode
    {
        get { return tiledMode; }
        // Writes the static field, so the change reaches all instances and panes created after it.
        set { tiledMode = value; }
    }

    /// <summary>
    /// Determines if the SplitPane will render the two panes that it contains one beside another or one over another
    /// </summary>
    public bool TileVertical
    {
        get 
        {
            // Reports vertical while no tiled pane exists yet, which is the answer before the
            // first document pane is tiled.
            return (this.tiledPane == null || Orientation.Vertical == this.tiledPane.SplitterOrientation);
        }

        set 
        {
            // Acts only when a tiled pane exists and its orientation differs from the requested
            // one, so the assignment is ignored before the first tiled document pane.
            if (this.tiledPane != null && (Orientation.Vertical == this.tiledPane.SplitterOrientation) != value)
            {
                if (value)
                {
                    this.defaultOrientation = this.tiledPane.SplitterOrientation = Orientation.Vertical;
                }
                else
                {
                    this.defaultOrientation = this.tiledPane.SplitterOrientation = Orientation.Horizontal;
                }
            }
        }
    }

    #endregion

    #region Private methods

    static private ContentPane CreatePane(ViewModel model, IDockMetadata metadata)
    {
      var result = new ContentPane();

      // RemovePane means closing takes the pane out of the dock manager, which Terminate relies
      // on.
      result.CloseAction = PaneCloseAction.RemovePane;

      // Tiled document panes get the menu filter that strips group moves; every other pane gets
      // the filter that drops a duplicate Close entry.
      if (tiledMode && metadata.DefaultLayout != null && metadata.DefaultLayout.DockingProperties != null && metadata.DefaultLayout.DockingProperties.Position == DockingPosition.Document)
      {
        result.OptionsMenuOpening += new EventHandler<PaneOptionsMenuOpeningEventArgs>(OnContentPaneOptionsMenuOpeningTiled);
      }
      else
      {
        result.OptionsMenuOpening += new EventHandler<PaneOptionsMenuOpeningEventArgs>(OnContentPaneOptionsMenuOpeningRemoveSecondClose);
      }

      // This name is the pane's layout key; Add rejects a second pane with the same name and
      // Trackable returns these names.
      result.Name = LayoutName.Generate(model, metadata);

      var title = new Binding("Title");
      title.Source = metadata;
      result.SetBinding(HeaderedContentControl.HeaderProperty, title);

      // The icon binding is made only when an icon exists at creation, so an icon set on the
      // metadata later is not shown.
      if (metadata.Icon != null)
      {
        var image = new Binding("Icon");
        image.Source = metadata;
        result.SetBinding(ContentPane.ImageProperty, image);
      }

      result.Content = model;

      return result;
    }

    static private void OnContentPaneOptionsMenuOpeningRemoveSecondClose(object sender, PaneOptionsMenuOpeningEventArgs e)
    {
      // Ignores menus that bubbled up from another element, so the filter acts only on this pane's
      // own menu.
      if (Routed.Return(sender, e))
      {
        return;
      }

      var count = 0;

      // Lazy query over e.Items, so the loop breaks right after removing to stop enumerating a
      // changed collection.
      var items = from i in e.Items.OfType<MenuItem>()
                  where i.Command == ContentPaneCommands.Close
                  select i;

      foreach (var item in items)
      {
        // Keeps the first Close entry and removes only the second; for items Close, Float, Close,
        // Close just the entry at position 2 goes and the last Close stays.
        if (count > 0)
        {
          e.Items.Remove(item);
          break;
        }

        count++;
      }
    }

    static private void OnContentPaneOptionsMenuOpeningTiled(object sender, PaneOptionsMenuOpeningEventArgs e)
    {
      if (Routed.Return(sender, e))
      {
        return;
      }

      // Survivors are copied out first because e.Items cannot be changed while it is being
      // enumerated.
      var remain = new List<object>();

      MenuItem mi;
      foreach (var item in e.Items)
      {
        mi = item as MenuItem;
        // Items that are not menu items, such as separators, fail this test and are dropped along
        // with the three filtered commands.
        if ((mi != null) &&
              (mi.Command != ContentPaneCommands.MoveToNextGroup) &&
              (mi.Command != ContentPaneCommands.MoveToPreviousGroup) &&
              (mi.Command != ContentPaneCommands.CloseAllButThis))
        {
          remain.Add(item);
        }
      }

      e.Items.Clear();

      foreach (var item in remain)
      {
        e.Items.Add(item);
      }
    }

    static private void Initialize(ContentPane pane, IDockMetadata metadata)
    {
      // The close button is shown only when closing is allowed.
      pane.AllowClose = metadata.AllowClose;
      pane.CloseButtonVisibility = pane.AllowClose ? Visibility.Visible : Visibility.Collapsed;

      Initialize(pane, metadata.Options);
      Initialize(pane, metadata.DefaultLayout);
    }

    /// <summary>
    /// Each option flag drives a group of pane settings; a pane can end up with two
    /// OptionsMenuOpening handlers, the one from CreatePane and this one.
    /// </summary>
    static private void Initialize(ContentPane pane, DockingOptions options)
    {
      pane.AllowPinning = (options & DockingOptions.Pinnable) == DockingOptions.Pinnable;
      pane.PinButtonVisibility = pane.AllowPinning ? Visibility.Visible : Visibility.Collapsed;

      pane.AllowFloatingOnly = (options & DockingOptions.Floatable) == DockingOptions.Floatable;
      // Floatable allows both floating-only windows and dockable floating windows.
      pane.AllowDockingFloating = (options & DockingOptions.Floatable) == DockingOptions.Floatable;

      pane.AllowDocking = (options & DockingOptions.Dockable) == DockingOptions.Dockable;
      pane.AllowDockingBottom = (options & DockingOptions.Dockable) == DockingOptions.Dockable;
      pane.AllowDockingRight = (options & DockingOptions.Dockable) == DockingOptions.Dockable;
      pane.AllowDockingLeft = (options & DockingOptions.Dockable) == DockingOptions.Dockable;
      // Docking to the top edge is never allowed, whatever the options say.
      pane.AllowDockingTop = false;

      pane.AllowInDocumentHost = (options & DockingOptions.CanUseDocument) == DockingOptions.CanUseDocument;
      pane.AllowDockingInTabGroup = (options & DockingOptions.CanUseDocument) == DockingOptions.CanUseDocument;

      // Panes kept out of tab groups also lose the menu commands that would move them into new or
      // neighbouring groups.
      if (!pane.AllowDockingInTabGroup)
      {
        pane.OptionsMenuOpening += new EventHandler<PaneOptionsMenuOpeningEventArgs>(OnContentPaneOptionsMenuOpeningRemoveGroupMoves);
      }
    }

    static private void OnContentPaneOptionsMenuOpeningRemoveGroupMoves(object sender, PaneOptionsMenuOpeningEventArgs e)
    {
      if (Routed.Return(sender, e))
      {
        return;
      }

      var index = -1;
      // Walks backwards so RemoveAt does not shift items still to be visited; index ends at the
      // lowest removed position.
      for (var i = e.Items.Count - 1; i >= 0; i--)
      {
        var item = e.Items[i] as MenuItem;
        if (item != null)
        {
          if (item.Command == ContentPaneCommands.MoveToNewHorizontalGroup)
          {
            e.Items.RemoveAt(i);
            index = i;
          }
          else if (item.Command == ContentPaneCommands.MoveToNewVerticalGroup)
          {
            e.Items.RemoveAt(i);
            index = i;
          }
          else if (item.Command == ContentPaneCommands.MoveToNextGroup)
          {
            e.Items.RemoveAt(i);
            index = i;
          }
          else if (item.Command == ContentPaneCommands.MoveToPreviousGroup)
          {
            e.Items.RemoveAt(i);
            index = i;
          }
        }
      }

      // Drops the separator directly above the removed block; for Float, Separator, NewHorizontal,
      // NewVertical, Next, Previous, indices 5 to 2 go, index is 2, item 1 is a separator, and
      // only Float is left.
      if ((index > 0) && (e.Items[index - 1] is Separator))
      {
        e.Items.RemoveAt(index - 1);
      }
    }

    /// <summary>
    /// With no layout the pane keeps the metadata defaults: Document state, not trackable, no
    /// floating location or size.
    /// </summary>
    static private void Initialize(ContentPane pane, ILayout layout)
    {
      if (layout != null)
      {
        var metadata = ContentPaneMetadata.GetMetadata(pane);
        metadata.DockingState = layout.State;
        metadata.Trackable = layout.Trackable;

        Initialize(pane, layout.DockingProperties);
        Initialize(pane, layout.FloatingProperties);
      }
    }

    static private void Initialize(ContentPane pane, IDockingProperties properties)
    {
      if (properties != null)
      {
        var metadata = ContentPaneMetadata.GetMetadata(pane);
        metadata.DockingPosition = properties.Position;
        metadata.DockingPath = properties.Path;
      }
    }

    static private void Initialize(ContentPane pane, IFloatingProperties properties)
    {
      if (properties != null)
      {
        var metadata = ContentPaneMetadata.GetMetadata(pane);
        // A location is stored only when both Left and Top are set, and a size only when both
        // Width and Height are; otherwise they stay null.
        if (properties.Left != null && properties.Top != null)
        {
          metadata.FloatingLocation = new Point(properties.Left.Value, properties.Top.Value);
        }

        if (properties.Width != null && properties.Height != null)
        {
          metadata.FloatingSize = new Size(properties.Width.Value, properties.Height.Value);
        }
      }
    }

    /// <summary>
    /// Callers detach the region first, so the Close command raised here reaches neither
    /// OnContentPaneClosing nor OnContentPaneClosed and does not loop back into the region.
    /// </summary>
    static private void Terminate(ContentPane pane)
    {
      // Forces closability so that panes declared non-closable can still be removed.
      pane.AllowClose = true;
      pane.ExecuteCommand(ContentPaneCommands.Close);

      // Clears bindings to the metadata and the model reference, so the pane holds neither after
      // removal.
      BindingOperations.ClearAllBindings(pane);
      pane.Content = null;
    }

    #endregion

    #region Internal methods

    internal string[] Trackable()
    {
      // Off the UI thread, the call repeats itself through the dispatcher and returns the same
      // array.
      if (this.target.CheckAccess())
      {
        // Names of the mapped panes whose layout was marked trackable.
        return (from c in this.mappings.Values where ContentPaneMetadata.GetMetadata(c).Trackable select c.Name).ToArray();
      }
      else
      {
        return (string[])this.target.Dispatcher.Invoke(new Func<string[]>(this.Trackable));
      }
    }

    #endregion

    #region Properties

    internal XamDockManager Target
    {
      get
      {
        return this.target;
      }
    }

    internal DocumentContentHost Document
    {
      get
      {
        return this.document;
      }
    }

    internal ILayoutManager LayoutManager
    {
      get
      {
        // Null until OnAttach creates the layout manager.
        return this.manager;
      }
    }

    #endregion

    #region RegionBehavior members

    /// <summary>
    /// Runs when the behavior is attached.
    /// </summary>
    protected override void OnAttach()
    {
      // Subscribes before creating the layout manager; Add needs this.manager for trackable panes,
      // so views must not arrive before OnAttach finishes.
      this.Region.Views.CollectionChanged += this.OnRegionViewsCollectionChanged;
      this.Region.ActiveViews.CollectionChanged += this.OnRegionActiveVewsCollectionChanged;

      this.target.ActivePaneChanged += this.OnTargetActivePaneChanged;

      this.manager = new LayoutManager(this.personalization, this);
    }

    #endregion

    #region Composite implementation

    private void Initialize(DocumentContentHost document)
    {
      // Starts from an empty host, then adds a single root split pane.
      document.Panes.Clear();

      var root = global::ALVATRO.ToolPattern.ServiceProvider.GetService<SplitPane>(this.provider);

      // Tiled mode adds no tab group to the root; document panes are placed in tiledPane instead,
      // and drag rules keep them from being regrouped.
      if (tiledMode)
      {
        this.target.PaneDragOver += new EventHandler<PaneDragOverEventArgs>(target_PaneDragOver);
      }
      else
      {
        var group = global::ALVATRO.ToolPattern.ServiceProvider.GetService<TabGroupPane>(this.provider);
        // Fixed name for the one tab group that receives document panes outside tiled mode.
        group.Name = "T2d1c8d5e37df45938b9e58883c068986";
        root.Panes.Add(group);
      }

      document.Panes.Add(root);
    }

    private void OnRegionViewsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (this.target.CheckAccess())
      {
        // Only Add and Remove are handled; Replace, Move and Reset changes create and remove no
        // panes, and items that are not ViewModel instances are skipped.
        switch (e.Action)
        {
          case NotifyCollectionChangedAction.Add:
            foreach (var model in e.NewItems.OfType<ViewModel>())
            {
              this.Add(model);
            }
            break;
          case NotifyCollectionChangedAction.Remove:
            foreach (var model in e.OldItems.OfType<ViewModel>())
            {
              this.Remove(model);
            }

            break;
        }
      }
      else
      {
        // Synchronous marshalling, so the pane is created or removed by the time the region call
        // returns.
        this.target.Dispatcher.Invoke(new NotifyCollectionChangedEventHandler(this.OnRegionViewsCollectionChanged), sender, e);
      }
    }

    private void Add(ViewModel model)
    {
      // The model's view must be a DependencyObject that carries dock metadata; otherwise the add
      // fails with a missing-metadata error.
      var view = model.View as DependencyObject;
      if (view != null)
      {
        var metadata = global::ALVATRO.ToolPattern.Presentation.Docking.Dock.GetMetadata(view);
        if (metadata != null)
        {
          this.Add(model, metadata);
          return;
        }
      }

      throw ExceptionBuilder.ArgumentNotValid("model", Messages.Error_MissingMetadata);
    }

    private void Add(ViewModel model, IDockMetadata metadata)
    {
      var pane = CreatePane(model, metadata);

      // Two panes may not share a layout key, since saved layouts are matched by pane name; the
      // check runs before any settings are applied.
      if (this.mappings.Values.Where(p => p.Name == pane.Name).Any())
      {
        throw ExceptionBuilder.ArgumentNotValid("model", Messages.Error_LayoutKeyUsed);
      }

      Initialize(pane, metadata);
      this.Add(model, pane);
    }

    private void Add(ViewModel model, ContentPane pane)
    {
      var data = ContentPaneMetadata.GetMetadata(pane);
      // DockingState comes from the default layout or, with none, the Document default; each state
      // maps to one insertion helper, and an unknown state throws.
      switch (data.DockingState)
      {
        case DockingState.Docked:
          XamDock.InsertDocked(pane, this.target, data.DockingPosition, data.DockingPath, this.provider);
          break;
        case DockingState.Document:
          // The returned split pane is kept and passed back next time, so later document panes
          // join the same tiled area.
          if (this.TiledMode)
          {
              this.tiledPane = XamDock.InsertTabbedTiled(pane, this.document, provider, this.tiledPane);
          }
          else
          {
              XamDock.InsertTabbed(pane, this.document, this.provider);
          }
          break;
        case DockingState.Hidden:
          XamDock.InsertAutoHide(pane, this.target, data.DockingPosition, data.DockingPath, this.provider);
          break;
        case DockingState.Floating:
          XamDock.InsertFloating(pane, this.target, data.FloatingLocation, data.FloatingSize, this.provider);
          break;
        case DockingState.DockableFloating:
          XamDock.InsertDockableFloating(pane, this.target, data.FloatingLocation, data.FloatingSize, this.provider);
          break;
        default:
          throw ExceptionBuilder.NotImplemented();
      }

      // Trackable panes go through the layout manager only after they have been inserted at their
      // default place.
      if (data.Trackable)
      {
        this.manager.Load(pane);
      }

      this.AttachRegion(model, pane);
    }

    private void AttachRegion(ViewModel model, ContentPane pane)
    {
      // Dictionary.Add throws if the model is already mapped.
      this.mappings.Add(model, pane);

      var active = model as IActiveAware;
      if (active != null)
      {
        active.IsActiveChanged += this.OnViewModelActiveChanged;
      }

      Attached<ViewModel>.SetValue(pane, model);

      // Stored even when the model does not implement ICloseAware, in which case the value is null
      // and closing is never vetoed.
      Attached<ICloseAware>.SetValue(pane, model as ICloseAware);

      var awareness = model as IDockingStateAware;
      if (awareness != null)
      {
        Attached<IDockingStateAware>.SetValue(pane, awareness);
        // Location changes are watched only for models that want docking-state updates.
        PaneLocationDescriptor.AddValueChanged(pane, this.OnContentPaneLocationChanged);
      }

      pane.Closing += this.OnContentPaneClosing;
      pane.Closed += this.OnContentPaneClosed;
    }

    private void OnViewModelActiveChanged(object sender, EventArgs e)
    {
      var aware = sender as IActiveAware;
      // Only a change to active moves focus; a model turning inactive leaves the panes alone.
      if ((aware != null) && aware.IsActive)
      {
        var model = sender as ViewModel;
        if (model != null)
        {
          this.Activate(model);
        }
      }
    }

    private void OnContentPaneLocationChanged(object sender, EventArgs e)
    {
      var pane = sender as ContentPane;
      if (pane != null)
      {
        var awareness = Attached<IDockingStateAware>.GetValue(pane);
        if (awareness != null)
        {
          // Floating maps to DockableFloating, FloatingOnly to Floating and Unpinned to Hidden;
          // locations not listed here are not reported.
          switch (pane.PaneLocation)
          {
            case PaneLocation.DockedLeft:
            case PaneLocation.DockedTop:
            case PaneLocation.DockedRight:
            case PaneLocation.DockedBottom:
              awareness.OnDockingStateChanged(DockingState.Docked);
              break;
            case PaneLocation.Floating:
              awareness.OnDockingStateChanged(DockingState.DockableFloating);
              break;
            case PaneLocation.FloatingOnly:
              awareness.OnDockingStateChanged(DockingState.Floating);
              break;
            case PaneLocation.Unpinned:
              awareness.OnDockingStateChanged(DockingState.Hidden);
              break;
            case PaneLocation.Document:
              awareness.OnDockingStateChanged(DockingState.Document);
              break;
          }
        }
      }
    }

    private void OnContentPaneClosing(object sender, PaneClosingEventArgs e)
    {
      if (Routed.Return(sender, e))
      {
        return;
      }

      var pane = sender as ContentPane;
      if (pane != null)
      {
        var notify = Attached<ICloseAware>.GetValue(pane);
        if (notify != null)
        {
          // A close-aware model can veto the close; without one the pane closes freely.
          if (!notify.CanClose())
          {
            e.Cancel = true;
          }
        }
      }
    }

    private void OnContentPaneClosed(object sender, PaneClosedEventArgs e)
    {
      if (Routed.Return(sender, e))
      {
        return;
      }

      var pane = sender as ContentPane;
      if (pane != null)
      {
        var model = Attached<ViewModel>.GetValue(pane);
        if (model != null)
        {
          // Read before Region.Remove, because that call ends in DetachRegion, which clears the
          // attached value.
          var notify = Attached<ICloseAware>.GetValue(pane);

          // Removal from the region raises the Views change, whose handler calls Remove and tears
          // the pane down; AfterClose runs after that.
          this.Region.Remove(model);

          if (notify != null)
          {
            notify.AfterClose();
          }
        }
      }
    }

    /// <summary>
    /// Undoes AttachRegion, unhooking events before clearing the attached values the handlers read.
    /// </summary>
    private void DetachRegion(ViewModel model, ContentPane pane)
    {
      pane.Closed -= this.OnContentPaneClosed;
      pane.Closing -= this.OnContentPaneClosing;

      var awareness = model as IDockingStateAware;
      if (awareness != null)
      {
        PaneLocationDescriptor.RemoveValueChanged(pane, this.OnContentPaneLocationChanged);
        Attached<IDockingStateAware>.ClearValue(pane);
      }

      Attached<ICloseAware>.ClearValue(pane);

      Attached<ViewModel>.ClearValue(pane);

      var active = model as IActiveAware;
      if (active != null)
      {
        active.IsActiveChanged -= this.OnViewModelActiveChanged;
      }

      this.mappings.Remove(model);
    }

    private void Remove(ViewModel model)
    {
      //
      // Note: The user can remove the region when closing a pane (OnContentPanaClosed). We should use
      // TryGetValue instead of item[key].
      //
      ContentPane pane;
      if (this.mappings.TryGetValue(model, out pane))
      {
        var data = ContentPaneMetadata.GetMetadata(pane);

        this.DetachRegion(model, pane);

        // Saved after detaching but before Terminate, while the pane is still hosted in the dock
        // manager.
        if (data.Trackable)
        {
          this.manager.Save(pane);
        }

        Terminate(pane);
      }
    }

    internal void ResetLayout()
    {
      // Rebuilds each pane from its view's dock metadata rather than reloading layout data into
      // existing panes.
      if (this.target.CheckAccess())
      {
        //
        // Note: A simpler solution would be resetting the layout by loading the metadata, but that will eventually
        // ghost the panes. So we are simulating an idle state by removing and re-adding the panes.
        //
        foreach (var model in this.mappings.Keys.ToArray())
        {
          var pane = this.mappings[model];

          this.DetachRegion(model, pane);
          Terminate(pane);
          // Add builds a fresh pane for the same model, applies the default layout and calls Load
          // again for trackable panes.
          this.Add(model);
        }
      }
      else
      {
        this.target.Dispatcher.Invoke(new Action(this.ResetLayout));
      }
    }

    private void OnRegionActiveVewsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (this.target.CheckAccess())
      {
        switch (e.Action)
        {
          case NotifyCollectionChangedAction.Add:
            foreach (var model in e.NewItems.OfType<ViewModel>())
            {
              this.Activate(model);
            }
            break;
          // A replaced active view is treated like a newly active one; removal from ActiveViews
          // does not change dock focus.
          case NotifyCollectionChangedAction.Replace:
            foreach (var model in e.NewItems.OfType<ViewModel>())
            {
              this.Activate(model);
            }
            break;
          case NotifyCollectionChangedAction.Remove:
            break;
        }
      }
      else
      {
        this.target.Dispatcher.Invoke(new NotifyCollectionChangedEventHandler(this.OnRegionActiveVewsCollectionChanged), sender, e);
      }
    }

    private void Activate(ViewModel model)
    {
      if (this.target.CheckAccess())
      {
        ContentPane pane;
        // Models with no pane, such as ones already removed, are ignored.
        if (this.mappings.TryGetValue(model, out pane))
        {
          if (!pane.Activate())
          {
            //
            // Note: This is a hack to access dock panes in windows other than the document host's parent window. This can happen when a 
            // floating-only pane is being activated. We deliberately ignore the first attempt to activate the floating-only pane. The
            // second attempt is successfully because at that time the floating window has been created.
            //
            pane.Activate();
          }
        }
      }
      else
      {
        this.target.Dispatcher.Invoke(new Action<ViewModel>(this.Activate), model);
      }
    }

    private void OnTargetActivePaneChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<ContentPane> e)
    {
      // Ignores activation changes bubbled from nested elements.
      if (Routed.Return(sender, e))
      {
        return;
      }

      var pane = e.NewValue;
      if (pane != null)
      {
        // Reverse lookup from pane to model by linear scan of the mappings.
        foreach (var model in this.mappings.Keys)
        {
          if (this.mappings[model] == pane)
          {
            // Skipping models that are already active stops a loop: Region.Activate raises
            // ActiveViews changes, which call Activate, which focuses the pane again.
            if (this.Region.ActiveViews.Contains(model))
            {
              break;
            }

            this.Region.Activate(model);
            break;
          }
        }
      }
    }

    #endregion

    #region Sub classes

    /// <summary>
    /// Fallback used when the dock manager supplies no services; each call returns a new pane
    /// window, split pane or tab group, and null for other types.
    /// </summary>
    private class ServiceProvider : IServiceProvider
    {
      public object GetService(Type serviceType)
      {
        if (serviceType == typeof(PaneToolWindow))
        {
          return new PaneToolWindow();
        }
        else if (serviceType == typeof(SplitPane))
        {
          return new SplitPane();
        }
        else if (serviceType == typeof(TabGroupPane))
        {
          return new TabGroupPane();
        }

        return null;
      }
    }

    /// <summary>
    /// Metadata class used to load a dock pane for a view.
    /// </summary>
    private class ContentPaneMetadata
    {
      /// <summary>
      /// Attached metadata property in the <see cref="ContentPane"/>.
      /// </summary>
      private static readonly DependencyProperty MetadataProperty =
        DependencyProperty.RegisterAttached("Metadata", typeof(ContentPaneMetadata), typeof(ContentPaneMetadata));

      /// <summary>
      /// Initializes a new instance of the <see cref="ContentPaneMetadata"/> class.
      /// </summary>
      private ContentPaneMetadata()
      {
        // Document is the state used when a view supplies no default layout.
        this.DockingState = DockingState.Document;
      }

      internal DockingState DockingState
      {
        get;
        set;
      }

      internal DockingPosition DockingPosition
      {
        get;
        set;
      }

      internal DockingPath DockingPath
      {
        get;
        set;
      }

      internal Point? FloatingLocation
      {
        get;
        set;
      }

      internal Size? FloatingSize
      {
        get;
        set;
      }

      internal bool Trackable
      {
        get;
        set;
      }

      /// <summary>
      /// Creates and attaches the metadata on first access, so callers never receive null and every
      /// later call returns the same instance.
      /// </summary>
      internal static ContentPaneMetadata GetMetadata(ContentPane pane)
      {
        var metadata = pane.GetValue(MetadataProperty) as ContentPaneMetadata;
        if (metadata == null)
        {
          metadata = new ContentPaneMetadata();
          pane.SetValue(MetadataProperty, metadata);
        }
        return metadata;
      }
    }

    #endregion

    #region Routed events helpers

    private static class Routed
    {
      /// <summary>
      /// True when the event was raised by an element other than the sender, telling handlers to
      /// skip events bubbled from children.
      /// </summary>
      internal static bool Return(object sender, RoutedEventArgs e)
      {
        return sender != e.OriginalSource;
      }
    }

    #endregion

    #region IDisposable

    /// <summary>
    /// Cleans up.
    /// </summary>
    public void Dispose()
    {
      // The region is checked because it is null when the behavior was never attached.
      if (this.Region != null)
      {
        this.Region.Views.CollectionChanged -= this.OnRegionViewsCollectionChanged;
        this.Region.ActiveViews.CollectionChanged -= this.OnRegionActiveVewsCollectionChanged;
      }

      this.target.ActivePaneChanged -= this.OnTargetActivePaneChanged;

      // The manager exists only after OnAttach and is disposed once; setting it to null makes a
      // second Dispose skip it.
      if (this.manager != null)
      {
        this.manager.Dispose();
        this.manager = null;
      }

      // Only the model-to-pane map is cleared here; the panes are not terminated.
      this.mappings.Clear();
    }

    #endregion

    /// <summary>
    /// Used only in tiled mode; it rejects drags that would move a pane within a group, start a new
    /// split pane or add it to a group, and leaves other drag actions valid.
    /// </summary>
    void target_PaneDragOver(object sender, PaneDragOverEventArgs e)
    {
        if (e.DragAction is Infragistics.Windows.DockManager.Dragging.MoveInGroupAction ||
            e.DragAction is Infragistics.Windows.DockManager.Dragging.NewSplitPaneAction)
        {
            e.IsValidDragAction = false;
        }
        else if (e.DragAction is Infragistics.Windows.DockManager.Dragging.AddToGroupActionBase)
        {
            e.IsValidDragAction = false;
        }
    }
  }
}
