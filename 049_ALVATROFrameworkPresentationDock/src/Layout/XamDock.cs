/*
 * Builds XamDockManager layouts by placing ContentPanes into docked, auto-hidden, floating or
 * document-area containers. SplitPanes and TabGroupPanes are obtained from the IServiceProvider
 * when no suitable one exists. Docked placement finds or creates the edge SplitPane for a
 * DockingPosition, then walks a DockingPath whose parts each give an orientation and an index,
 * nesting new splits with the opposite orientation wherever the existing tree does not match.
 * Document-area placement searches the DocumentContentHost tree for an existing SplitPane or
 * TabGroupPane. Edge splits created here fix their first measured width or height as an explicit
 * size, and a static counter names tiled top-level splits.
 */
namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using ALVATRO.ToolPattern;
    using ALVATRO.ToolPattern.Presentation;
    using ALVATRO.ToolPattern.Presentation.Docking;
    using Infragistics.Windows.DockManager;
    
    
    internal static class XamDock
    {
        
        /// <summary>
        /// Name a TabGroupPane must carry for InsertTabbed to choose it over other tab groups in
        /// the document host.
        /// </summary>
        internal const string TabGroup = "T2d1c8d5e37df45938b9e58883c068986";
        
        /// <summary>
        /// Shared by all calls; each top-level split created by InsertTabbedTiled takes the next
        /// number, giving names Split0, Split1 and so on.
        /// </summary>
        private static int splitNumber = 0;
        
        /// <summary>
        /// A null or empty path appends the pane to the edge split. Otherwise every path part
        /// except the last selects or creates a child split by index. The last part then decides
        /// where the pane goes inside the split reached: into a tab group when its orientation is
        /// Vertical, otherwise among the split's children.
        /// </summary>
        internal static void InsertDocked(ContentPane pane, XamDockManager manager, DockingPosition position, DockingPath path, IServiceProvider provider)
        {
            // Only the manager's top-level panes are searched, and the first split whose reported
            // location matches the edge is used.
            SplitPane split = Find<SplitPane>(manager.Panes, (SplitPane s) => {
                    return WhereDocked(s, position);
            });
            if ((split == null))
            {
                split = CreateDocked(position, provider);
                manager.Panes.Add(split);
            }
            if (((path == null) 
                        || ((path.Parts == null) 
                        || (path.Parts.Length == 0))))
            {
                split.Panes.Add(pane);
                return;
            }
            int number = 0;
            // When the first part has the same orientation as the edge split and that split is not
            // empty, the part picks a new sibling edge split instead of a child. The new split is
            // placed by InsertSplit at the part's index among this edge's splits; an index of 0 or
            // less puts it at the front of manager.Panes.
            if (((path.Parts[0].Orientation == split.SplitterOrientation) 
                        && (split.Panes.Count > 0)))
            {
                split = CreateDocked(position, provider);
                InsertSplit<SplitPane>(split, manager.Panes, (SplitPane s) => {
                        return WhereDocked(s, position);
                }, path.Parts[0].Index);
                if ((path.Parts.Length == 1))
                {
                    split.Panes.Add(pane);
                    return;
                }
                // The first part has been used up choosing the edge split, so the walk below
                // starts at the second part.
                number = (number + 1);
            }
            // Intermediate parts descend the tree; the last part is kept for placing the pane
            // itself.
            for (int i = number; (i < (path.Parts.Length - 1)); i = (i + 1))
            {
                int index = path.Parts[i].Index;
                if (((index >= 0) 
                            && (index < split.Panes.Count)))
                {
                    FrameworkElement element = split.Panes[index];
                    SplitPane sub = (element as SplitPane);
                    // A child that is not a split, or a split with the same orientation as the
                    // part, is wrapped in a new split of the inverted orientation at the same
                    // index. For example, part {Vertical, 0} on a ContentPane at index 0 replaces
                    // it with a Horizontal split that holds that ContentPane.
                    if (((sub == null) 
                                || (sub.SplitterOrientation == path.Parts[i].Orientation)))
                    {
                        sub = provider.GetService<SplitPane>();
                        sub.SplitterOrientation = XamDock.Invert(path.Parts[i].Orientation);
                        split.Panes.RemoveAt(index);
                        sub.Panes.Add(element);
                        split.Panes.Insert(index, sub);
                    }
                    split = sub;
                }
                else
                {
                    // The index is outside the children, so an empty split of inverted orientation
                    // is created. It goes to the front for a negative index and to the end
                    // otherwise; index 5 with two children appends it as the third child.
                    SplitPane sub = provider.GetService<SplitPane>();
                    sub.SplitterOrientation = XamDock.Invert(path.Parts[i].Orientation);
                    if ((index < 0))
                    {
                        split.Panes.Insert(0, sub);
                        split = sub;
                    }
                    else
                    {
                        split.Panes.Add(sub);
                        split = sub;
                    }
                }
            }
            // An empty split, such as one just created above, simply receives the pane at the end.
            if ((split.Panes.Count > 0))
            {
                int index = path.Parts[(path.Parts.Length - 1)].Index;
                // A Vertical last part tabs the pane in. The first TabGroupPane among the split's
                // direct children takes it at the index; a negative index inserts at 0 and an
                // index past the end appends.
                if ((path.Parts[(path.Parts.Length - 1)].Orientation == Orientation.Vertical))
                {
                    TabGroupPane tab;
                    ContentPane toWrap;
                    TabGroupPane wrap;
                    foreach (FrameworkElement element in split.Panes)
                    {
                        tab = (element as TabGroupPane);
                        if ((tab != null))
                        {
                            if (((index >= 0) 
                                        && (index < tab.Items.Count)))
                            {
                                tab.Items.Insert(index, pane);
                                return;
                            }
                            if ((index < 0))
                            {
                                tab.Items.Insert(0, pane);
                                return;
                            }
                            tab.Items.Add(pane);
                            return;
                        }
                    }
                    // With no tab group but exactly one ContentPane child, that child is wrapped
                    // in a new TabGroupPane. The new pane goes after it when index > 0 and before
                    // it otherwise.
                    if (((split.Panes.Count == 1) 
                                && ((toWrap = (split.Panes[0] as ContentPane)) != null)))
                    {
                        wrap = provider.GetService<TabGroupPane>();
                        split.Panes.RemoveAt(0);
                        wrap.Items.Add(toWrap);
                        split.Panes.Insert(0, wrap);
                        if ((index > 0))
                        {
                            wrap.Items.Add(pane);
                            return;
                        }
                        wrap.Items.Insert(0, pane);
                        return;
                    }
                }
                // Reached for Horizontal parts, and for Vertical parts when neither tab rule
                // applied. A TabGroupPane at the index gets the pane appended to its items; any
                // other child is pushed later by inserting the pane at that index.
                if (((index >= 0) 
                            && (index < split.Panes.Count)))
                {
                    FrameworkElement element = split.Panes[index];
                    TabGroupPane tab = (element as TabGroupPane);
                    if ((tab != null))
                    {
                        tab.Items.Add(pane);
                        return;
                    }
                    split.Panes.Insert(index, pane);
                    return;
                }
                // A negative index inserts at the front; an index past the end falls through to
                // the final append.
                if ((index < 0))
                {
                    split.Panes.Insert(0, pane);
                    return;
                }
            }
            split.Panes.Add(pane);
        }
        
        /// <summary>
        /// Gives a nested split the opposite orientation to the path part it was created for.
        /// </summary>
        private static Orientation Invert(Orientation orientation)
        {
            if ((orientation == Orientation.Vertical))
            {
                return Orientation.Horizontal;
            }
            return Orientation.Vertical;
        }
        
        /// <summary>
        /// Inserts split before the element that is the index-th zero-based match of where,
        /// counting only matching elements; index &lt; 1 goes to position 0 whatever the elements
        /// are. For [A(left), B(top), C(left)] with index 1, A is match 0, B is skipped and C is
        /// match 1, so the split lands at position 2, before C.
        /// </summary>
        private static void InsertSplit<T>(SplitPane split, IList<T> container, Predicate<T> where, int index) where T : class
        {
            if ((index < 1))
            {
                container.Insert(0, (split as T));
                return;
            }
            int count = 0;
            for (int i = 0; (i < container.Count); i = (i + 1))
            {
                if (where(container[i]))
                {
                    if ((index == count))
                    {
                        container.Insert(i, (split as T));
                        break;
                    }
                    count = (count + 1);
                }
            }
            // More matches were requested than exist, so the split goes to the end; index 3 with
            // two matches ends with count 2 and appends.
            if ((index > count))
            {
                container.Add((split as T));
            }
        }
        
        /// <summary>
        /// Top and Bottom splits get Vertical splitter orientation and Left and Right get
        /// Horizontal, each with its docked edge as initial location. Any other position leaves
        /// orientation and location as the provider supplied them.
        /// </summary>
        private static SplitPane CreateDocked(DockingPosition position, IServiceProvider provider)
        {
            SplitPane split = provider.GetService<SplitPane>();
            switch (position)
            {
                case DockingPosition.Top:
                    XamDockManager.SetInitialLocation(split, InitialPaneLocation.DockedTop);
                    split.SplitterOrientation = Orientation.Vertical;
                    break;
                case DockingPosition.Left:
                    XamDockManager.SetInitialLocation(split, InitialPaneLocation.DockedLeft);
                    split.SplitterOrientation = Orientation.Horizontal;
                    break;
                case DockingPosition.Bottom:
                    XamDockManager.SetInitialLocation(split, InitialPaneLocation.DockedBottom);
                    split.SplitterOrientation = Orientation.Vertical;
                    break;
                case DockingPosition.Right:
                    XamDockManager.SetInitialLocation(split, InitialPaneLocation.DockedRight);
                    split.SplitterOrientation = Orientation.Horizontal;
                    break;
            }
            // Each edge split watches only its orientation's dimension: Horizontal splits track
            // ActualWidth and Vertical splits track ActualHeight.
            if ((split.SplitterOrientation == Orientation.Horizontal))
            {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, typeof(FrameworkElement)).AddValueChanged(split, new EventHandler(XamDock.OnSplitPaneActualWidthChanged));
            }
            if ((split.SplitterOrientation == Orientation.Vertical))
            {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, typeof(FrameworkElement)).AddValueChanged(split, new EventHandler(XamDock.OnSplitPaneActualHeightChanged));
            }
            return split;
        }
        
        /// <summary>
        /// Runs once: it unsubscribes itself, which works because a new delegate for the same
        /// static method compares equal, and then sets Height to the measured value, so the split
        /// keeps that height.
        /// </summary>
        private static void OnSplitPaneActualHeightChanged(object sender, EventArgs e)
        {
            SplitPane splitPane = (sender as SplitPane);
            if ((splitPane != null))
            {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualHeightProperty, typeof(FrameworkElement)).RemoveValueChanged(splitPane, new EventHandler(XamDock.OnSplitPaneActualHeightChanged));
                splitPane.Height = splitPane.ActualHeight;
            }
        }
        
        /// <summary>
        /// Same one-shot pattern as the height handler, but it sets Width from ActualWidth on the
        /// first change.
        /// </summary>
        private static void OnSplitPaneActualWidthChanged(object sender, EventArgs e)
        {
            SplitPane splitPane = (sender as SplitPane);
            if ((splitPane != null))
            {
                DependencyPropertyDescriptor.FromProperty(FrameworkElement.ActualWidthProperty, typeof(FrameworkElement)).RemoveValueChanged(splitPane, new EventHandler(XamDock.OnSplitPaneActualWidthChanged));
                splitPane.Width = splitPane.ActualWidth;
            }
        }
        
        /// <summary>
        /// Maps positions to the edges the panes report, each position to its own edge, so Find
        /// finds the edge splits that CreateDocked made for that position.
        /// </summary>
        private static bool WhereDocked(SplitPane pane, DockingPosition position)
        {
            // Compares the PaneLocation value, which is separate from the InitialLocation that
            // CreateDocked sets.
            PaneLocation location = XamDockManager.GetPaneLocation(pane);
            switch (position)
            {
                case DockingPosition.Top:
                    return (location == PaneLocation.DockedTop);
                case DockingPosition.Left:
                    return (location == PaneLocation.DockedLeft);
                case DockingPosition.Bottom:
                    return (location == PaneLocation.DockedBottom);
                case DockingPosition.Right:
                    return (location == PaneLocation.DockedRight);
            }
            // Floating, or any other position, matches no split, so InsertDocked creates a new
            // split for it.
            return false;
        }
        
        /// <summary>
        /// Puts the pane in its own new TabGroupPane inside the first SplitPane found in the
        /// document host tree. It creates and names a top-level split when none exists. It returns
        /// the new split in that case, otherwise the tiledPane passed in, which may be null.
        /// </summary>
        internal static SplitPane InsertTabbedTiled(ContentPane pane, DocumentContentHost document, IServiceProvider provider, SplitPane tiledPane)
        {
            SplitPane split = FindTree<SplitPane>(document.Panes);
            if ((split == null))
            {
                split = provider.GetService<SplitPane>();
                split.Name = ("Split" + splitNumber++);
                document.Panes.Add(split);
                tiledPane = split;
            }
            else
            {
                // A found split that differs from the remembered one is reported in a message box,
                // but the pane is still added to the found split.
                if (((tiledPane != null) 
                            && (split != tiledPane)))
                {
                    MessageBox.Show(("Error in toplevel split for tiled: " + (split.Name + ("instead of " + tiledPane.Name))));
                }
            }
            TabGroupPane tab = provider.GetService<TabGroupPane>();
            tab.Items.Add(pane);
            split.Panes.Add(tab);
            return tiledPane;
        }
        
        /// <summary>
        /// Adds the pane to a single shared tab group, chosen in this order: a TabGroupPane named
        /// TabGroup anywhere in the tree, then any TabGroupPane, then a new one placed in the first
        /// split found or in a new split added to the host. A newly created tab group is not given
        /// the TabGroup name.
        /// </summary>
        internal static void InsertTabbed(ContentPane pane, DocumentContentHost document, IServiceProvider provider)
        {
            TabGroupPane tab = (FindTree<TabGroupPane>(document.Panes, (TabGroupPane p) => {
                        return (p.Name == XamDock.TabGroup);
            }) ?? FindTree<TabGroupPane>(document.Panes));
            if ((tab == null))
            {
                tab = provider.GetService<TabGroupPane>();
                SplitPane split = FindTree<SplitPane>(document.Panes);
                if ((split == null))
                {
                    split = provider.GetService<SplitPane>();
                    document.Panes.Add(split);
                }
                split.Panes.Add(tab);
            }
            tab.Items.Add(pane);
        }
        
        internal static void InsertAutoHide(ContentPane pane, XamDockManager manager, DockingPosition position, DockingPath path, IServiceProvider provider)
        {
            // Auto-hide panes are docked like any other, with Floating mapped to Left because
            // docking needs an edge, and are then unpinned.
            InsertDocked(pane, manager, (position == DockingPosition.Floating) ? DockingPosition.Left : position, path, provider);
            pane.IsPinned = false;
        }
        
        /// <summary>
        /// The two public floating entry points differ only in the InitialPaneLocation they pass to
        /// the shared private overload.
        /// </summary>
        internal static void InsertFloating(ContentPane pane, XamDockManager manager, Point? location, Size? size, IServiceProvider provider)
        {
            XamDock.InsertFloating(pane, manager, InitialPaneLocation.FloatingOnly, location, size, provider);
        }
        
        internal static void InsertDockableFloating(ContentPane pane, XamDockManager manager, Point? location, Size? size, IServiceProvider provider)
        {
            XamDock.InsertFloating(pane, manager, InitialPaneLocation.DockableFloating, location, size, provider);
        }
        
        /// <summary>
        /// Each call wraps the pane in its own new top-level split. Location and size are applied
        /// only when supplied; otherwise they are left to the dock manager.
        /// </summary>
        private static void InsertFloating(ContentPane pane, XamDockManager manager, InitialPaneLocation initial, Point? location, Size? size, IServiceProvider provider)
        {
            SplitPane split = provider.GetService<SplitPane>();
            XamDockManager.SetInitialLocation(split, initial);
            if (location.HasValue)
            {
                XamDockManager.SetFloatingLocation(split, location);
            }
            if (size.HasValue)
            {
                XamDockManager.SetFloatingSize(split, size.Value);
            }
            split.Panes.Add(pane);
            manager.Panes.Add(split);
        }
        
        /// <summary>
        /// Returns the first direct element of type T that satisfies where, without searching
        /// nested splits; a null where accepts any T.
        /// </summary>
        private static T Find<T>(IEnumerable<FrameworkElement> elements, Predicate<T> where = null) where T : class
        {
            where = (where ?? XamDock.AlwaysTrue);
            foreach (FrameworkElement element in elements)
            {
                T t = (element as T);
                if (((t != null) 
                            && where(t)))
                {
                    return t;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Checks every direct element before descending, then searches each SplitPane child in
        /// order, recursively, with the same rule. Contents of TabGroupPanes are never searched.
        /// For [Split S[Tab Y], Tab X], X is found before Y.
        /// </summary>
        private static T FindTree<T>(IEnumerable<FrameworkElement> elements, Predicate<T> where = null) where T : class
        {
            where = (where ?? XamDock.AlwaysTrue);
            foreach (FrameworkElement element in elements)
            {
                T t = (element as T);
                if (((t != null) 
                            && where(t)))
                {
                    return t;
                }
            }
            foreach (FrameworkElement element in elements)
            {
                SplitPane pane = (element as SplitPane);
                if ((pane != null))
                {
                    T t = XamDock.FindTree<T>(pane.Panes, where);
                    if ((t != null))
                    {
                        return t;
                    }
                }
            }
            return null;
        }
        
        private static bool AlwaysTrue<T>(T obj)
        {
            return true;
        }
    }
}
