/*
 * Builds and edits an AvalonDock layout tree for tool content. Initialize replaces the manager's
 * layout with one of four fixed arrangements of left, bottom and right anchorable groups around a
 * document pane, and the Insert methods then place a LayoutAnchorable into that tree. InsertDocked
 * finds the pane on the requested side, or adds one through CreateDocked, and walks a DockingPath
 * through nested orientable groups, splitting groups or adding panes as it goes. InsertAutoHide
 * and InsertFloating reuse InsertDocked and InsertTabbed and then switch the content's state,
 * while the Content and Hidden lookups search the tree with the private Find helpers. Every insert
 * changes manager.Layout in place, and the docked and tabbed inserts read
 * manager.Layout.RootPanel, so a root panel such as the one Initialize builds must already be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Docking;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Orientation = System.Windows.Controls.Orientation;
using Size = System.Windows.Size;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    /// <summary>
    /// Helper class for AvalonDock LayoutElement's
    /// </summary>
    internal static class AvalonDock
    {
        /// <summary>
        /// Looks up, by reflection, the non-public instance constructor of the floating window
        /// control that takes a LayoutAnchorableFloatingWindow; GetConstructor yields null if no
        /// such constructor exists.
        /// </summary>
        private static readonly ConstructorInfo Floating = typeof(Xceed.Wpf.AvalonDock.Controls.LayoutAnchorableFloatingWindowControl).GetConstructor(
            BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(LayoutAnchorableFloatingWindow) }, null);

        /// <summary>
        /// Insert docked
        /// </summary>
        /// <param name="content"></param>
        /// <param name="manager"></param>
        /// <param name="position"></param>
        /// <param name="path"></param>
        internal static void InsertDocked(
            LayoutAnchorable content, DockingManager manager, DockingPosition position, DockingPath path)
        {
            //Find parent
            var pane = FindTree<LayoutAnchorablePane>(manager.Layout.RootPanel.Children, p => WhereDocked(p, position)) ??
                     CreateDocked(manager, position);

            //Path for individual
            if (path?.GroupIndex != null)
            {
                // The pane comes from FindTree, which returns the first anchorable pane on the
                // requested side, or else from CreateDocked. For any position other than Left,
                // Right or Bottom, WhereDocked never matches, so CreateDocked throws before this
                // point. A path that has a group index but no parts puts the content straight into
                // that pane.
                if (path.Parts == null || path.Parts.Length == 0)
                {
                    var index = path.GroupIndex.Value;
                    // Clamps the index to the pane's child count so an oversized index appends:
                    // index 7 on a pane with 2 children inserts at 2.
                    index = Math.Min(index, pane.ChildrenCount);
                    pane.Children.Insert(index, content);
                    return;
                }
            }

            // With no path, Left and Right get a single vertical part and Bottom a single
            // horizontal part, each with index int.MaxValue. That index is past any child count,
            // so the loop below appends a new pane to the side's group instead of tabbing into an
            // existing pane.
            if (path == null)
            {
                //Default is infinite tabbed
                switch (position)
                {
                    case DockingPosition.Left:
                    case DockingPosition.Right:
                        path = new DockingPath($"Vertical[{int.MaxValue}]");
                        break;
                    case DockingPosition.Bottom:
                        path = new DockingPath($"Horizontal[{int.MaxValue}]");
                        break;
                    default:
                        throw ExceptionBuilder.NotImplemented();
                }
            }

            // Climbs from the pane to the highest ancestor that is still on the requested side and
            // whose own parent is an orientable group, so the path is applied from the side's
            // outer group rather than from the single pane that was found.
            ILayoutElement current = pane;
            while (current.Parent is ILayoutPanelElement && current.Parent.Parent is ILayoutOrientableGroup && WhereDocked(current.Parent, position))
            {
                current = current.Parent;
            }

            for (var i = 0; i < path.Parts.Length; i++)
            {
                var part = path.Parts[i];

                // A step that lands on a pane behaves in one of two ways. An empty pane is reused:
                // a new group with the part's orientation replaces it in its parent and takes the
                // pane as its child, and current stays on that pane so it receives the content
                // after the loop. A non-empty pane hands the step on to its parent group.
                if (current is LayoutAnchorablePane)
                {
                    var target = current as LayoutAnchorablePane;
                    //Discover pane is empty anchorable pane
                    if (target.ChildrenCount == 0)
                    {
                        var parent = target.Parent;
                        var group = new LayoutAnchorablePaneGroup { Orientation = part.Orientation };
                        parent.ReplaceChild(target, group);
                        group.Children.Add(target);
                        // Skips the group handling below, so this part is used up by the wrap
                        // alone.
                        continue;
                    }
                    current = target.Parent;
                }
                if (current is ILayoutOrientableGroup orientable)
                {
                    /* (current) docking to orientable layout group. */
                    var index = part.Index;
                    // If the orientations match, the part's index picks an existing child to
                    // descend into. An index at or past the child count appends a new empty pane
                    // instead: index 5 on a group of 2 children adds a third child and descends
                    // into it.
                    if (orientable.Orientation == part.Orientation)
                    {
                        if (index < orientable.ChildrenCount)
                            current = orientable.ChildAt(index);
                        else
                        {
                            var target = new LayoutAnchorablePane();
                            orientable.AddChild(target);
                            current = target;
                        }
                    }
                    else
                    {
                        // If the orientations differ, the group is turned to the part's
                        // orientation, and a new pane and the group's Copy() are added to it. The
                        // new pane goes first when the index is below 1 and after the copy
                        // otherwise. The new pane then becomes current.
                        var clone = orientable.Copy();
                        orientable.Orientation = part.Orientation;
                        var target = new LayoutAnchorablePane();
                        if (index < 1)
                        {
                            orientable.AddChild(target);
                            orientable.AddChild(clone);
                        }
                        else
                        {
                            orientable.AddChild(clone);
                            orientable.AddChild(target);
                        }
                        current = target;
                    }
                }
                else
                {
                    // An element that is neither a pane nor an orientable group cannot take a path
                    // step.
                    throw ExceptionBuilder.NotImplemented();
                }
            }

            // Places the content in the pane the path reached. With a group index it is inserted
            // at a clamped position. An empty pane simply takes it. A non-empty pane gets a new
            // sibling pane holding the content, inserted at the pane's own index, which puts the
            // new pane just before it.
            if (current is LayoutAnchorablePane)
            {
                var target = current as LayoutAnchorablePane;
                if (path.GroupIndex != null)
                {
                    var index = path.GroupIndex.Value;
                    index = Math.Min(index, target.ChildrenCount);
                    target.Children.Insert(index, content);
                    return;
                }

                //Add to empty anchorable pane
                if (target.ChildrenCount == 0)
                {
                    target.Children.Add(content);
                    return;
                }

                var parent = target.Parent;
                if (parent != null)
                {
                    // create tab item for anchorable content
                    // and insert new tab item on parent children collection
                    parent.InsertChildAt(parent.IndexOfChild(target), new LayoutAnchorablePane(content));
                    return;
                }
            }

            // When the path ends on a group, the content is wrapped in a new pane that becomes the
            // group's last child.
            if (current is ILayoutOrientableGroup currentGroup)
            {
                currentGroup.InsertChildAt(currentGroup.ChildrenCount, new LayoutAnchorablePane(content));
                return;
            }

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// Is fit
        /// </summary>
        /// <param name="container"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static bool WhereDocked(ILayoutContainer container, DockingPosition position)
        {
            // Compares the side that GetSide reports for the container with the requested
            // position. Only Left, Right and Bottom can match; every other position returns false,
            // so FindTree finds no pane for them.
            var side = container.GetSide();
            switch (position)
            {
                case DockingPosition.Left:
                    return side == AnchorSide.Left;
                case DockingPosition.Right:
                    return side == AnchorSide.Right;
                case DockingPosition.Bottom:
                    return side == AnchorSide.Bottom;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Create docked
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        internal static LayoutAnchorablePane CreateDocked(DockingManager manager, DockingPosition position)
        {
            // Builds one empty pane inside a new group with Auto dock sizes, attaches the group at
            // the requested edge of the root panel, and returns the pane for InsertDocked to fill.
            var pane = new LayoutAnchorablePane();
            var group = new LayoutAnchorablePaneGroup(pane)
            {
                DockWidth = System.Windows.GridLength.Auto,
                DockHeight = System.Windows.GridLength.Auto
            };
            var layoutPanel = manager.Layout.RootPanel;
            switch (position)
            {
                case DockingPosition.Left:
                    // Left and right groups stack their panes vertically. A horizontal root takes
                    // the left group as its first child.
                    group.Orientation = Orientation.Vertical;
                    /* Left internel docking */
                    if (layoutPanel.Orientation == Orientation.Horizontal)
                        layoutPanel.Children.Insert(0, group);
                    else
                    {
                        // A vertical root cannot hold a side column, so it is wrapped: a new
                        // horizontal panel holds the group first and the old root second, and it
                        // becomes the root panel.
                        var panel = new LayoutPanel(group) { Orientation = Orientation.Horizontal };
                        panel.Children.Add(layoutPanel);
                        manager.Layout.RootPanel = panel;
                    }
                    break;
                case DockingPosition.Right:
                    group.Orientation = Orientation.Vertical;
                    /* Right internel docking */
                    if (layoutPanel.Orientation == Orientation.Horizontal)
                        layoutPanel.Children.Add(group);
                    else
                    {
                        // Same wrap as for the left side, but the old root comes first and the
                        // group sits to its right.
                        var panel = new LayoutPanel(group) { Orientation = Orientation.Horizontal };
                        panel.Children.Insert(0, layoutPanel);
                        manager.Layout.RootPanel = panel;
                    }
                    break;
                case DockingPosition.Bottom:
                    // Bottom groups run horizontally. A vertical root takes the group as its last,
                    // lowest child.
                    group.Orientation = Orientation.Horizontal;
                    /* Bottom internel docking */
                    if (layoutPanel.Orientation == Orientation.Vertical)
                        layoutPanel.Children.Add(group);
                    else
                    {
                        // A horizontal root is wrapped in a new vertical panel, with the old root
                        // on top and the group below.
                        var panel = new LayoutPanel(group) { Orientation = Orientation.Vertical };
                        panel.Children.Insert(0, layoutPanel);
                        manager.Layout.RootPanel = panel;
                    }
                    break;
                default:
                    throw ExceptionBuilder.NotSupported();
            }
            return pane;
        }

        /// <summary>
        /// Insert tabbed to manager
        /// </summary>
        /// <param name="content"></param>
        /// <param name="manager"></param>
        /// <param name="tabOrder"></param>
        internal static void InsertTabbed(LayoutAnchorable content, DockingManager manager, int? tabOrder)
        {
            // Tabs the content into the first LayoutDocumentPane that FindTree finds; if the
            // layout has no document pane, the method throws.
            var pane = FindTree<LayoutDocumentPane>(manager.Layout.RootPanel.Children);
            if (pane != null)
            {
                if (tabOrder != null)
                {
                    //Define order index by tab order
                    for (var i = 0; i < pane.Children.Count; i++)
                    {
                        var existsContent = pane.Children[i];
                        var existsMetadata = LayoutContentMetadata.GetMetadata(existsContent);

                        // Inserts before the first tab whose TabOrder is greater than or equal to
                        // tabOrder. A tab with no TabOrder never passes that comparison, but a
                        // negative tabOrder also stops before such a tab. With tabOrder 2 and tabs
                        // ordered 1, none, 3, the content goes in at index 2. With tabOrder -3 and
                        // tabs ordered -5, none, it goes in at index 1.
                        if (existsMetadata.TabOrder >= tabOrder || tabOrder < 0 && existsMetadata.TabOrder == null)
                        {
                            pane.Children.Insert(i, content);
                            return;
                        }
                    }
                }
                // Without a tabOrder, or when no tab qualifies, the content becomes the last tab.
                pane.Children.Add(content);
                return;
            }

            throw ExceptionBuilder.NotImplemented();
        }

        /// <summary>
        /// Insert auto hide to manager
        /// </summary>
        internal static void InsertAutoHide(LayoutAnchorable content, DockingManager manager, DockingPosition position, DockingPath path)
        {
            // Docks the content first so it has a place in the side layout; ToggleAutoHide then
            // moves it from that docked state into auto-hide.
            InsertDocked(content, manager, position, path);
            content.ToggleAutoHide();
        }

        /// <summary>
        /// Insert floating to manager
        /// </summary>
        internal static void InsertFloating(LayoutAnchorable content, DockingManager manager)
        {
            // Tabs the content into the document pane first so it belongs to the layout before
            // Float is called.
            InsertTabbed(content, manager, null);
            // Fills in only a floating width or height that is zero. The view behind the ViewModel
            // is measured with unbounded space, and its DesiredSize supplies just the missing
            // dimension, so a size that is already set is kept.
            if (content.FloatingWidth == 0 || content.FloatingHeight == 0)
            {
                if (content.Content is ViewModel viewModel)
                {
                    if (viewModel.View is System.Windows.UIElement uiElement)
                    {
                        uiElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                        if (content.FloatingWidth == 0)
                        {
                            content.FloatingWidth = uiElement.DesiredSize.Width;
                        }
                        if (content.FloatingHeight == 0)
                        {
                            content.FloatingHeight = uiElement.DesiredSize.Height;
                        }
                    }
                }
            }
            // Detaches the content into a floating window.
            content.Float();
        }

        /// <summary>
        /// Init default manager layout
        /// </summary>
        internal static void Initialize(DockingManager manager, DockingLayout layout)
        {
            // Replaces the manager's whole layout with a new LayoutRoot. The left, bottom and
            // right anchor sides each get one empty LayoutAnchorGroup to hold auto-hidden content;
            // the top side is not set here.
            var root = new LayoutRoot();
            //Create 3 docking sides
            var leftSide = new LayoutAnchorSide();
            leftSide.Children.Add(new LayoutAnchorGroup());
            root.LeftSide = leftSide;
            var bottomSide = new LayoutAnchorSide();
            bottomSide.Children.Add(new LayoutAnchorGroup());
            root.BottomSide = bottomSide;
            var rightSide = new LayoutAnchorSide();
            rightSide.Children.Add(new LayoutAnchorGroup());
            root.RightSide = rightSide;

            //Create root panel
            var leftGroup = new LayoutAnchorablePaneGroup(new LayoutAnchorablePane())
            {
                DockWidth = System.Windows.GridLength.Auto,
                DockHeight = System.Windows.GridLength.Auto,
                Orientation = Orientation.Vertical
            }; //Vertical, default left
            // Each side group starts with one empty pane, which gives InsertDocked an existing
            // pane to find on that side; the Auto dock sizes match those used by CreateDocked.
            var bottomGroup = new LayoutAnchorablePaneGroup(new LayoutAnchorablePane())
            {
                DockWidth = System.Windows.GridLength.Auto,
                DockHeight = System.Windows.GridLength.Auto,
                Orientation = Orientation.Horizontal
            }; //Horizontal, default bottom
            var rightGroup = new LayoutAnchorablePaneGroup(new LayoutAnchorablePane())
            {
                DockWidth = System.Windows.GridLength.Auto,
                DockHeight = System.Windows.GridLength.Auto,
                Orientation = Orientation.Vertical
            }; //Vertical, default right
            // The document group holds the single LayoutDocumentPane that InsertTabbed and
            // InsertFloating look for.
            var documentGroup = new LayoutDocumentPaneGroup(new LayoutDocumentPane());
            var panel0 = new LayoutPanel();
            var panel1 = new LayoutPanel();
            var panel2 = new LayoutPanel();

            // panel0 always becomes the root panel; the four arrangements differ in which group
            // spans a full edge. LeftBottomRight gives the left column the full height, with
            // bottom under document and right. RightBottomLeft mirrors that, with bottom under
            // left and document. BottomLeftRight runs bottom across the full width under left,
            // document and right. LeftRightBottom places bottom under the document only.
            switch (layout)
            {
                case DockingLayout.LeftBottomRight:
                    panel0.Orientation = Orientation.Horizontal;
                    panel1.Orientation = Orientation.Vertical;
                    panel2.Orientation = Orientation.Horizontal;
                    panel0.Children.Add(leftGroup);
                    panel0.Children.Add(panel1);
                    panel1.Children.Add(panel2);
                    panel2.Children.Add(documentGroup);
                    panel2.Children.Add(rightGroup);
                    panel1.Children.Add(bottomGroup);
                    break;
                case DockingLayout.RightBottomLeft:
                    panel0.Orientation = Orientation.Horizontal;
                    panel1.Orientation = Orientation.Vertical;
                    panel2.Orientation = Orientation.Horizontal;
                    panel0.Children.Add(panel1);
                    panel0.Children.Add(rightGroup);
                    panel1.Children.Add(panel2);
                    panel2.Children.Add(leftGroup);
                    panel2.Children.Add(documentGroup);
                    panel1.Children.Add(bottomGroup);
                    break;
                case DockingLayout.BottomLeftRight:
                    panel0.Orientation = Orientation.Vertical;
                    panel1.Orientation = Orientation.Horizontal;
                    panel0.Children.Add(panel1);
                    panel0.Children.Add(bottomGroup);
                    panel1.Children.Add(leftGroup);
                    panel1.Children.Add(documentGroup);
                    panel1.Children.Add(rightGroup);
                    break;
                case DockingLayout.LeftRightBottom:
                    panel0.Orientation = Orientation.Horizontal;
                    panel1.Orientation = Orientation.Vertical;
                    panel0.Children.Add(leftGroup);
                    panel0.Children.Add(panel1);
                    panel0.Children.Add(rightGroup);
                    panel1.Children.Add(documentGroup);
                    panel1.Children.Add(bottomGroup);
                    break;
                default:
                    throw ExceptionBuilder.NotSupported();
            }
            root.RootPanel = panel0;
            manager.Layout = root;
        }

        /// <summary>
        /// Find contents from layout manager
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="model"></param>
        internal static LayoutAnchorable Content(this DockingManager manager, object model)
        {
            // Both operands are typed object, so == compares references and matches only the same
            // model instance, not an equal one; the first match in FindTree order wins.
            return FindTree<LayoutAnchorable>(manager.Layout.Children, c => c.Content == model);
        }

        /// <summary>
        /// Find contents from layout manager
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="contentId"></param>
        internal static LayoutAnchorable Content(this DockingManager manager, string contentId)
        {
            // Uses string equality on ContentId, so a null contentId matches content that has no
            // id.
            return FindTree<LayoutAnchorable>(manager.Layout.Children, c => c.ContentId == contentId);
        }

        /// <summary>
        /// Find contents from layout manager
        /// </summary>
        /// <param name="manager"></param>
        internal static IEnumerable<LayoutAnchorable> Content(this DockingManager manager)
        {
            // The result is lazy: the tree is walked only while the caller iterates it.
            return Content(manager.Layout.Children);
        }

        /// <summary>
        /// Yields the anchorables at this level before descending into each container in turn, so
        /// the list [A, container{B}, C] gives A, C, B.
        /// </summary>
        private static IEnumerable<LayoutAnchorable> Content(IEnumerable<ILayoutElement> elements)
        {
            foreach (var element in elements)
            {
                if (element is LayoutAnchorable anchorable)
                {
                    yield return anchorable;
                }
            }
            foreach (var element in elements)
            {
                if (element is ILayoutContainer container)
                {
                    foreach (var anchorable in Content(container.Children))
                    {
                        yield return anchorable;
                    }
                }
            }
        }

        /// <summary>
        /// Find hidden from layout manager
        /// </summary>
        internal static LayoutAnchorable Hidden(this DockingManager manager, string contentId)
        {
            // Searches only the top level of Layout.Hidden, not inside nested containers.
            return Find<LayoutAnchorable>(manager.Layout.Hidden, c => c.ContentId == contentId);
        }

        #region Find

        /// <summary>
        /// Returns the first element that is a T and passes the predicate, or null if none does; a
        /// null predicate accepts every T.
        /// </summary>
        private static T Find<T>(IEnumerable<ILayoutElement> elements, Predicate<T> where = null) where T : class
        {
            where = where ?? AlwaysTrue;
            foreach (var element in elements)
            {
                if (element is T target && where(target))
                {
                    return target;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks every element of the current level first, then recurses into each container in
        /// order. This is not a full breadth-first search: a match deep inside the first container
        /// wins over one directly inside the second.
        /// </summary>
        private static T FindTree<T>(IEnumerable<ILayoutElement> elements, Predicate<T> where = null) where T : class
        {
            where = @where ?? AlwaysTrue;
            foreach (var element in elements)
            {
                if (element is T target && where(target))
                {
                    return target;
                }
            }
            foreach (var element in elements)
            {
                if (element is ILayoutContainer container)
                {
                    var target = FindTree<T>(container.Children, where);
                    if (target != null)
                    {
                        return target;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Default predicate used when a caller passes none.
        /// </summary>
        private static bool AlwaysTrue<T>(T obj)
        {
            return true;
        }

        #endregion Find
    }
}
