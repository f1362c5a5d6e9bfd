/*
 * Connects the WPF Undo and Redo application commands to an edit context taken from the service
 * locator. The constructor resolves the shell and the named IEditContext, then stores the context
 * in a static field that the static Context property reads. It subscribes to the context's
 * UndoChanged and RedoChanged events and adds Undo and Redo command bindings to the shell's root
 * element. The command handlers forward to the context, and any change event asks WPF to requery
 * command state so bound controls update their enabled state.
 */
namespace JaldaVex.Business
{
    using System;
    using System.Windows.Input;
    using CommonServiceLocator;
    using ALVATRO.ToolPattern.Presentation.Data;
    using ALVATRO.ToolPattern.Presentation.Shell;

    public class GlobalUndoRedo
    {
        /// <summary>
        /// Static, so every instance and the static Context property share one context; each new
        /// instance replaces it with the context it resolves.
        /// </summary>
        private static IEditContext context;
        private CommandBindingCollection bindings;
        #region Properties

        public static IEditContext Context
        {
            get
            {
                return context;
            }
        }
        #endregion
        #region Constructors

        public GlobalUndoRedo(IServiceLocator serviceLocator)
        {
            var shell = serviceLocator.GetInstance<IShell>();
            // Bindings on the root element catch Undo and Redo routed up from any element inside
            // the shell's root.
            this.bindings = shell.Root.CommandBindings;
            context = serviceLocator.GetInstance<IEditContext>("TheEditContext");
            // Both events go to one handler, which only forces command state to be requeried.
            context.UndoChanged += this.OnContextChanged;
            context.RedoChanged += this.OnContextChanged;
            this.bindings.Add(
                new CommandBinding(
                    ApplicationCommands.Undo,
                    this.OnUndoExecuted,
                    this.OnUndoCanExecute));
            this.bindings.Add(
                new CommandBinding(
                    ApplicationCommands.Redo,
                    this.OnRedoExecuted,
                    this.OnRedoCanExecute));
        }
        #endregion
        private void populateContext()
        {
            IEditAction action = null;
            try
            {
                action = new EditAction(context, () => "TestAction", 5000);
                Action callback = new Action(this.changedCallback);
				IUndoable edit = new Editable<string>(action, callback, null);
                action.Changed(edit, null);
            }
            finally
            {
                if (action != null)
                {
                    (action as EditAction).Dispose();
                }
            }
        }
        #region Help methods

        private void OnUndoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (context != null)
            {
                context.Undo();
            }
        }
		private void changedCallback()
		{
		}
        /// <summary>
        /// When context is null, CanExecute keeps its default of false, so Undo stays disabled;
        /// OnRedoCanExecute below does the same for Redo.
        /// </summary>
        private void OnUndoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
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

        /// <summary>
        /// InvalidateRequerySuggested makes WPF call the CanExecute handlers again, so Undo and
        /// Redo buttons reflect the new CanUndo and CanRedo without waiting for user input.
        /// </summary>
        private void OnContextChanged(object sender, EventArgs e)
        {
            CommandManager.InvalidateRequerySuggested();
        }
        #endregion
    }
}
