/*
 * Wraps a plain string as display data and adapts an edit context's undo and redo to the ICommand
 * interface. Each command reads CanUndo or CanRedo for its enabled state and moves the edit
 * context back or forward by a single action when executed. It also re-raises the context's
 * UndoChanged or RedoChanged event as CanExecuteChanged, so bound controls re-query their state.
 */
using System;
using System.ComponentModel;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Data;
using JaldaVex.Business;
using System.Windows.Input;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// A display name that is not localized.
    /// </summary>
    public class NonLocalizedData : ILocalizedData, INotifyPropertyChanged
    {
        private string text;

        public NonLocalizedData( string text )
        {
            this.text = text;
        }

        /// <summary>
        /// Returns the string passed to the constructor, unchanged and typed as object.
        /// </summary>
        public object Data
        {
            get { return text; }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    internal class UndoButtonCommand : ICommand
    {
        private IJaldaVexEditContext editContext;

        public event EventHandler CanExecuteChanged;

        internal UndoButtonCommand( IJaldaVexEditContext editContext )
        {
            this.editContext = editContext;

            // Subscribing here is what lets a bound button enable or disable itself when the undo
            // history changes.
            editContext.UndoChanged += editContext_UndoChanged;
        }

        #region ICommand Members

        public bool CanExecute( object parameter )
        {
            return editContext.CanUndo;
        }

        public void Execute( object parameter )
        {
            // The parameter is ignored, and each execution undoes exactly one action.
            editContext.Undo( 1 );
        }

        #endregion

        private void editContext_UndoChanged( object sender, EventArgs e )
        {
            // The event is null while no control has subscribed, so it is raised only when there
            // are handlers.
            if ( CanExecuteChanged != null )
            {
                CanExecuteChanged( this, EventArgs.Empty );
            }
        }
    }

    internal class RedoButtonCommand : ICommand
    {
        private IJaldaVexEditContext editContext;

        public event EventHandler CanExecuteChanged;

        internal RedoButtonCommand( IJaldaVexEditContext editContext )
        {
            this.editContext = editContext;

            editContext.RedoChanged += editContext_RedoChanged;
        }

        #region ICommand Members

        public bool CanExecute( object parameter )
        {
            return editContext.CanRedo;
        }

        public void Execute( object parameter )
        {
            // Mirrors the undo command: each execution redoes one action, and the parameter is
            // ignored.
            editContext.Redo( 1 );
        }

        #endregion

        private void editContext_RedoChanged( object sender, EventArgs e )
        {
            if ( CanExecuteChanged != null )
            {
                CanExecuteChanged( this, EventArgs.Empty );
            }
        }
    }

}
