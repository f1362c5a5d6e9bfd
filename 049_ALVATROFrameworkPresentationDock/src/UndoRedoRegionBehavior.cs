/*
 * Routes the Undo and Redo application commands to the edit context of the region's first active
 * view. OnAttach adds command bindings on the given element and watches the region's active views;
 * each change moves the undo and redo change subscriptions to the new view's IEditContext, and
 * those changes make WPF requery CanExecute. A static class binding on AvalonDock floating
 * anchorable windows re-raises these commands' routed events on the docking manager of the
 * window's layout root.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

using Xceed.Wpf.AvalonDock.Controls;

using Prism.Regions;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Presentation.Data;


namespace ALVATRO.Framework.Presentation.Docking
{
    internal class UndoRedoRegionBehavior : RegionBehavior
    {
        internal const string BehaviorKey = "UndoRedo";

        private readonly UIElement element;

        private IEditContext context;

        static UndoRedoRegionBehavior()
        {
            // Class bindings cover every LayoutAnchorableFloatingWindowControl and are registered
            // once, when this type is first used.
            CommandManager.RegisterClassCommandBinding(typeof(LayoutAnchorableFloatingWindowControl),
                new CommandBinding(ApplicationCommands.Undo, OnForwardCommand, OnForwardCommand));

            CommandManager.RegisterClassCommandBinding(typeof(LayoutAnchorableFloatingWindowControl),
                new CommandBinding(ApplicationCommands.Redo, OnForwardCommand, OnForwardCommand));
        }

        internal UndoRedoRegionBehavior(UIElement element)
        {
            Requires.NotNull(element, "element");

            this.element = element;
        }

        private static void OnForwardCommand(object sender, RoutedEventArgs e)
        {
            LayoutAnchorableFloatingWindowControl floatingToolWindow = sender as LayoutAnchorableFloatingWindowControl;

            if (floatingToolWindow != null)
            {
                // One handler serves both Executed and CanExecute, so whichever routed event args
                // arrived are raised again from the manager.
                floatingToolWindow.Model.Root.Manager.RaiseEvent(e);
            }
        }

        protected override void OnAttach()
        {
            element.CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Undo, OnUndoExecuted, OnUndoCanExecute));

            element.CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Redo, OnRedoExecuted, OnRedoCanExecute));

            Region.ActiveViews.CollectionChanged += OnActiveViewsChanged;
        }

        private void OnActiveViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Drops the previous context first so a view that is no longer active stops triggering
            // requery.
            if (context != null)
            {
                context.UndoChanged -= OnContextChanged;
                context.RedoChanged -= OnContextChanged;

                context = null;
            }

            // Only the first active view counts; if it lacks IEditContextAware, context stays null
            // and both commands do nothing.
            IEditContextAware editContextAware = Region.ActiveViews.FirstOrDefault() as IEditContextAware;

            if (editContextAware != null)
            {
                context = editContextAware.EditContext;
                context.UndoChanged += OnContextChanged;
                context.RedoChanged += OnContextChanged;
            }
        }

        private void OnUndoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (context != null)
            {
                context.Undo();
            }
        }

        private void OnUndoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Without a context CanExecute keeps its default of false.
            if (context != null)
            {
                e.CanExecute = context.CanUndo;
            }
        }

        private void OnRedoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (context != null)
            {
                context.Redo();
            }
        }

        private void OnRedoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (context != null)
            {
                e.CanExecute = context.CanRedo;
            }
        }

        private void OnContextChanged(object sender, EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
