using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ALVATRO.GraphicalToolbox.DragDrop.Drag;
using ALVATRO.GraphicalToolbox.Utils;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Presentation;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
    /// <summary>
    /// Represents an object used to manage a drag operation.
    /// </summary>
    public class DragManager : DisposableBase
    {
        #region Attached Properties

        /// <summary>
        /// Identifies the DragSourceProvider dependency property.
        /// </summary>
        public static readonly DependencyProperty DragSourceProviderProperty =
            DependencyProperty.RegisterAttached("DragSourceProvider", typeof(IDragDataProvider),
                                                typeof(DragManager),
                new UIPropertyMetadata(null, OnDragSourceProviderChanged));

        /// <summary>
        /// Identifies the IdDragging dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty =
            DependencyProperty.RegisterAttached("IsDragging", typeof(bool), typeof(DragManager),
                new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Identifies the DragDropStartedCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty DragDropStartedCommandProperty =
            DependencyProperty.RegisterAttached("DragDropStartedCommand", typeof(ICommand), typeof(DragManager),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));

        /// <summary>
        /// Identifies the DragDropCompletedCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty DragDropCompletedCommandProperty =
            DependencyProperty.RegisterAttached("DragDropCompletedCommand", typeof(ICommand), typeof(DragManager),
                new FrameworkPropertyMetadata((PropertyChangedCallback)null));
#endregion

        #region Parameters

        /// <summary>
        /// Identifies the DragResult parameter of the parameter object passed to the command set against the DropDropCompletedCommand.
        /// </summary>
        public const string DragResultParameter = "DragResult";
        #endregion

        /// <summary>
        /// The element whose mouse events this manager handles; fixed for the manager's lifetime.
        /// </summary>
        private readonly UIElement target;
        private DragResult result;
        private Point position;
        /// <summary>
        /// Armed on a left button press when a provider is set; cleared on release or once the drag
        /// threshold is reached, so one press starts at most one drag.
        /// </summary>
        private bool isArmed;

        internal bool IsArmed
        {
            get { return isArmed; }
        }
       

        /// <summary>
        /// Instances are normally made by Create when a DragSourceProvider is attached.
        /// </summary>
        protected DragManager(UIElement target)
        {
            Requires.NotNull(target, "target");

            this.target = target;
            Initialize();
        }


        /// <summary>
        /// Gets the <see cref="IDragDataProvider"/> object set against the specified target object.
        /// </summary>
        /// <param name="target">The target whose drag source provider object is returned.</param>
        /// <returns>The <see cref="IDragDataProvider"/> object set against the target as its drag source.</returns>
        /// <exception cref="ArgumentNullException">target is null.</exception>
        public static IDragDataProvider GetDragSourceProvider(DependencyObject target)
        {
            Requires.NotNull(target, "target");
            return (IDragDataProvider)target.GetValue(DragSourceProviderProperty);
        }

        /// <summary>
        /// Set the specified <see cref="IDragDataProvider"/> object as the source provider for the target object.
        /// </summary>
        /// <param name="target">The target to whom the provider will be attached.</param>
        /// <param name="provider">The <see cref="IDragDataProvider"/> object to attach to the target as its source.</param>
        /// <exception cref="ArgumentNullException">target is null reference.</exception>
        public static void SetDragSourceProvider(DependencyObject target, IDragDataProvider provider)
        {
            Requires.NotNull(target, "target");
            target.SetValue(DragSourceProviderProperty, provider);
        }

        /// <summary>
        /// Keeps at most one manager per element: the first non-null provider creates it, a change
        /// to another non-null provider keeps it, and clearing the provider disposes it.
        /// Non-UIElement targets are ignored.
        /// </summary>
        private static void OnDragSourceProviderChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            UIElement element = target as UIElement;
            if (element != null)
            {
                DragManager manager = element.GetValue<DragManager>();

                if (e.NewValue != null && manager == null)
                {
                    manager = Create(element);
                    element.SetValue(manager);
                }

                else if (e.NewValue == null && manager != null)
                {
                    element.ClearValue<DragManager>();
                    manager.Dispose();
                }
            }
        }

        private static DragManager Create(UIElement target)
        {
            // DataGrid, TreeView and ListBox all derive from ItemsControl, so these checks must
            // come before the ItemsControl check or those controls get the general manager. Types
            // derived from ListBox also get ListBoxManager.
            DataGrid dataGrid = target as DataGrid;
            if (dataGrid != null)
            {
                return new DataGridManager(dataGrid);
            }

            System.Windows.Controls.TreeView treeView = target as System.Windows.Controls.TreeView;
            if (treeView != null)
            {
                return new TreeViewManager(treeView);
            }

            ListBox listBox = target as ListBox;
            if (listBox != null)
            {
                return new ListBoxManager(listBox);
            }

            ItemsControl itemsControl = target as ItemsControl;
            if (itemsControl != null)
            {
                return new ItemsControlManager(itemsControl);
            }

            return new DragManager(target);
        }


        /// <summary>
        /// Gets the value of the IsDragging attached property set against the specified target object.
        /// </summary>
        /// <param name="target">The target whose IsDragging property is returned.</param>
        /// <returns>true if the target is a drag source and a drag operation is in progress; otherwise false.</returns>
        /// <exception cref="ArgumentNullException">target is null.</exception>
        public static bool GetIsDragging(DependencyObject target)
        {
            Requires.NotNull(target, "target");
            return (bool)target.GetValue(IsDraggingProperty);
        }

        /// <summary>
        /// Throws an <see cref="NotSupportedException"/> because it is read-only.
        /// </summary>
        /// <param name="target"></param>
        /// <param name="value"></param>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public static void SetIsDragging(DependencyObject target, bool value)
        {
            // IsDragging is written only through SetIsDraggingPrivate.
            throw ExceptionBuilder.NotSupported(Messages.Error_ReadOnlyProperty, IsDraggingProperty);
        }

        private static void SetIsDraggingPrivate(DependencyObject target, bool value)
        {
            target.SetValue(IsDraggingProperty, value);
        }


        /// <summary>
        /// Gets the command set against the DragDropStarted for the specified target object.
        /// </summary>
        /// <param name="target">The target whose DragDropStarted command is returned.</param>
        /// <returns>The drag and drop started command or null if none is set.</returns>
        /// <exception cref="ArgumentNullException">target is null.</exception>
        public static ICommand GetDragDropStartedCommand(DependencyObject target)
        {
            Requires.NotNull(target, "target");
            return (ICommand)target.GetValue(DragDropStartedCommandProperty);
        }

        /// <summary>
        /// Sets the specified command as the DragDropStarted for the target object.
        /// </summary>
        /// <param name="target">The object to which to attach the drag and drop started command.</param>
        /// <param name="command">The command to attach as the drag and drop started command.</param>
        /// <exception cref="ArgumentNullException">target is null.</exception>
        public static void SetDragDropStartedCommand(DependencyObject target, ICommand command)
        {
            Requires.NotNull(target, "target");
            target.SetValue(DragDropStartedCommandProperty, command);
        }


        /// <summary>
        /// Gets the command set against the DragDropCompleted for the specified target object.
        /// </summary>
        /// <param name="target">The target whose DragDropCompleted command is needed.</param>
        /// <returns>The DragDropCompleted command or null if none is set.</returns>
        /// <exception cref="ArgumentNullExcepion">target is null.</exception>
        /// <remarks>
        /// The command is passed a parameter object of type <see cref="IDictionary{[TKey], [TValue]}"/> which 
        /// contains the following keys/value pairs.
        /// Key             Value type              Data Description
        /// DragResult      DragResult              A <see cref="DragResult"/> representing the result of the drag operation.
        /// </remarks>
        public static ICommand GetDragDropCompletedCommand(DependencyObject target)
        {
            Requires.NotNull(target, "target");
            return (ICommand)target.GetValue(DragDropCompletedCommandProperty);
        }

        /// <summary>
        /// Sets the specified command as the DragDropCompleted for the target object.
        /// </summary>
        /// <param name="target">The object to which to attach the drag and drop completed command.</param>
        /// <param name="command">The command to attach as the drag and drop completed command.</param>
        /// <exception cref="ArgumentNullException">target is null.</exception>
        public static void SetDragDropCompletedCommand(DependencyObject target, ICommand command)
        {
            Requires.NotNull(target, "target");
            target.SetValue(DragDropCompletedCommandProperty, command);
        }


        private void Initialize()
        {
            // Preview events tunnel, so the manager sees presses before child controls handle them
            // and stop the bubbling events.
            target.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            target.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            target.PreviewMouseMove += OnPreviewMouseMove;
            target.PreviewQueryContinueDrag += OnPreviewQueryContinueDrag;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            OnPreviewMouseLeftButtonDown(e);
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            OnPreviewMouseLeftButtonUp(e);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            OnPreviewMouseMove(e);
        }

        private void OnPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            OnPreviewQueryContinueDrag(e);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching the handlers drops the element's references to this manager.
                target.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
                target.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
                target.PreviewMouseMove -= OnPreviewMouseMove;
                target.PreviewQueryContinueDrag -= OnPreviewQueryContinueDrag;
            }
        }


        protected virtual void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (GetDragSourceProvider(target) != null)
            {
                // The press position is recorded relative to the window so that later moves are
                // compared in the same coordinates.
                position = e.GetPosition(Window.GetWindow(target));
                isArmed = true;
            }
        }

        protected virtual void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (isArmed)
            {
                isArmed = false;
                SetIsDraggingPrivate(target, false);
            }
        }

        protected virtual void OnPreviewMouseMove(MouseEventArgs e)
        {
            if (!isArmed)
            {
                return;
            }

            // Moves without an armed press, or below the threshold, are ignored.
            Point currentPosition = e.GetPosition(Window.GetWindow(target));

            if (!TestDrag(position, currentPosition))
            {
                return;
            }

            // Disarmed before any further check, so a rejected or empty drag is not retried until
            // the next press.
            isArmed = false;

            // Read again because the provider may have been cleared since the press.
            IDragDataProvider provider = GetDragSourceProvider(target);
            if (provider == null)
            {
                return;
            }

            ICommand command = GetDragDropStartedCommand(target);
            if (command != null)
            {
                // The started command gets the target element as its parameter; if it refuses, no
                // drag begins and OnDragDropStarted is not called.
                if (!command.CanExecute(target))
                {
                    return;
                }

                command.Execute(target);
            }

            // Reset before the drag because OnPreviewQueryContinueDrag may set Cancelled while it
            // runs.
            result = DragResult.Unknown;
            OnDragDropStarted();

            DataObject data = new DataObject();

            object providedData = provider.ProvideData();
            if (providedData != null)
            {
                data.SetData(provider.GetFormat(), providedData);
                // The provider itself is stored as well, under the key DragDataConsumer falls back
                // to, so the drop side can reach it.
                data.SetData("http://zallanex-electric.com/dragdrop/dataprovider", provider);
            }

            SetIsDraggingPrivate(target, true);

            // DoDragDrop blocks until the drop or cancel, and only Move is offered as an allowed
            // effect.
            DragDropEffects effects = System.Windows.DragDrop.DoDragDrop(target, data, DragDropEffects.Move);

            SetIsDraggingPrivate(target, false);
            // No effect with a recorded cancel reports Cancelled, no effect otherwise reports
            // Failed, and any other effect reports Copy.
            OnDragDropCompleted((effects == DragDropEffects.None ? (result != DragResult.Cancelled ? DragResult.Failed : result) : DragResult.Copy));
            // Cleared so a stale Cancelled cannot leak into the next drag.
            result = DragResult.Unknown;
        }

        protected virtual void OnPreviewQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            // Escape or a cancel action during the drag marks it cancelled; the drag itself is
            // ended by the drag and drop system.
            if (e.EscapePressed || e.Action == DragAction.Cancel)
            {
                result = DragResult.Cancelled;
            }
        }


        /// <summary>
        /// Hook for derived managers; runs after the started command accepts and before the data is
        /// built.
        /// </summary>
        protected virtual void OnDragDropStarted()
        {
        }

        protected virtual void OnDragDropCompleted(DragResult result)
        {
            ICommand command = GetDragDropCompletedCommand(target);
            if (command != null)
            {
                // The command gets a dictionary holding the result under DragResultParameter; it
                // is skipped if CanExecute is false.
                var parameter = new Dictionary<string, object>();
                parameter.Add(DragResultParameter, result);
                if(command.CanExecute(parameter))
                {
                    command.Execute(parameter);
                }
            }
        }

        private bool TestDrag(Point p1, Point p2)
        {
            // Either axis alone is enough: with both minimums at 4, a move of 3 right and 4 down
            // starts a drag, while 3 and 3 does not.
            return (Math.Abs(p1.X - p2.X) >= SystemParameters.MinimumHorizontalDragDistance || Math.Abs(p1.Y - p2.Y) >= SystemParameters.MinimumVerticalDragDistance);
        }
    }
}
