/*
 * Drives the undo/redo ribbon by registering Undo and Redo command models whose enabled state
 * comes from the model view's edit context. The constructor subscribes to the context's
 * UndoChanged and RedoChanged events, which make the matching command raise CanExecuteChanged. It
 * also subscribes to culture changes, which are deliberately ignored. Executing a command moves
 * one action, while the public Undo and Redo methods accept any count and pass it straight to the
 * edit context. Disposing the view model also disposes the model view.
 */
using System;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Ribbons;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// The undo/redo ribbon's view model.
    /// </summary>
    public class UndoRedoRibbonViewModel : ViewModel<IController, UndoRedoRibbonModelView>, IDisposable, IRibbonViewModel
    {
        private static string undoCommandName = "Undo";
        private static string redoCommandName = "Redo";
        private bool _disposed;

        public UndoRedoRibbonViewModel( IController controller, UndoRedoRibbonModelView model, ILocalizationProvider localizationProvider )
            : base( controller, model )
        {
            Model = model;

            // These subscriptions keep the commands' enabled state in step with the edit context's
            // history.
            model.EditContext.UndoChanged += OnUndoChanged;
            model.EditContext.RedoChanged += OnRedoChanged;
            localizationProvider.CultureChanged += OnLocalizationProviderCultureChanged;

            Initialize();
        }

        /// <summary>
        /// Undo the specified number of actions.
        /// </summary>
        /// <param name="count">The count.</param>
        public void Undo( int count )
        {
            // The count is forwarded unchanged, and any range checking is left to the edit
            // context.
            Model.EditContext.Undo( count );
        }

        /// <summary>
        /// Redo the specified number of actions.
        /// </summary>
        /// <param name="count">The count.</param>
        public void Redo( int count )
        {
            Model.EditContext.Redo( count );
        }

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose( bool disposing )
        {
            if ( !this._disposed )
            {
                if ( disposing )
                {
                    // Disposing the model view detaches its own handlers from the edit context.
                    Model.Dispose();
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// The names used as keys here are the ones OnUndoChanged and OnRedoChanged look up, so
        /// renaming one side alone breaks the lookup.
        /// </summary>
        protected override void InitializeComponent()
        {
            Commands.Add( undoCommandName, CommandModelFactory.Create<Object>( UndoCanExecute, UndoExecuted ) );
            Commands.Add( redoCommandName, CommandModelFactory.Create<Object>( RedoCanExecute, RedoExecuted ) );
        }

        private void OnUndoChanged( object sender, EventArgs args )
        {
            Commands[ undoCommandName ].RaiseCanExecuteChanged();
        }

        private void OnRedoChanged( object sender, EventArgs args )
        {
            Commands[ redoCommandName ].RaiseCanExecuteChanged();
        }

        private void UndoExecuted( object sender, ExecutedEventArgs<Object> args )
        {
            // A command invocation always undoes a single action.
            Undo(1);
        }

        private void UndoCanExecute( object sender, CanExecuteEventArgs<Object> args )
        {
            // The command is enabled exactly when the edit context reports something to undo.
            args.CanExecute = Model.EditContext.CanUndo;
        }

        private void RedoExecuted( object sender, ExecutedEventArgs<Object> args )
        {
            Redo(1);
        }

        private void RedoCanExecute( object sender, CanExecuteEventArgs<Object> args )
        {
            args.CanExecute = Model.EditContext.CanRedo;
        }

        /// <summary>
        /// Called when the culture changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void OnLocalizationProviderCultureChanged( object sender, EventArgs args )
        {
            // do nothing, because the undo/redo limpet 
            // is initialized with the undo stack items
            // (because these items are not localized)
        }
    }
}
