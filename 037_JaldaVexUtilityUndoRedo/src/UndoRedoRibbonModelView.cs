/*
 * Exposes the edit context's undo and redo histories as numbered, length-limited lists that a
 * ribbon can bind to. Each list is built lazily from the context's action names on first read and
 * then cached. The context's UndoChanged and RedoChanged events discard the matching cache and
 * raise PropertyChanged, so the next read rebuilds the list. Dispose removes those event handlers
 * from the context.
 */
using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Presentation.Data;
using ALVATRO.ToolPattern.ComponentModel;
using JaldaVex.Business;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// The undo/redo ribbon's model view.
    /// </summary>
    public class UndoRedoRibbonModelView : ModelView, IDisposable
    {
        private readonly IJaldaVexEditContext editContext;
        private bool _disposed;
        /// <summary>
        /// These are cached numbered lists, and null means the next property read rebuilds them
        /// from the edit context.
        /// </summary>
        private List<NumberedUndoItem> undoStack;
        private List<NumberedUndoItem> redoStack;

        // maximum items to display
        private int maxItems;

        /// <summary>
        /// The edit context.
        /// </summary>
        public IJaldaVexEditContext EditContext
        {
            get { return editContext; }
        }

        /// <summary>
        /// The undo stack.
        /// </summary>
        public IEnumerable<NumberedUndoItem> UndoStack
        {
            get
            {
                // When nothing can be undone, the property returns null rather than an empty list
                // and drops any cached list.
                if ( editContext.CanUndo )
                {
                    if ( undoStack == null )
                    {
                        undoStack = new List<NumberedUndoItem>();
                        // Numbers start at 1 and the cap is checked after adding. With maxItems 3
                        // and actions A, B, C, D the list is A1, B2, C3. With maxItems 0 or less,
                        // one item is still added before the break.
                        int i = 0;
                        foreach ( string item in editContext.UndoActions )
                        {
                            undoStack.Add( new NumberedUndoItem( item, ++i ) );
                            if ( i >= maxItems )
                                break;
                        }
                    }
                }
                else
                    undoStack = null;

                return undoStack;
            }
        }

        /// <summary>
        /// The redo stack.
        /// </summary>
        public IEnumerable<NumberedUndoItem> RedoStack
        {
            get
            {
                if ( editContext.CanRedo )
                {
                    if ( redoStack == null )
                    {
                        redoStack = new List<NumberedUndoItem>();
                        int i = 0;
                        // The redo list uses the same numbering and cap as the undo list, applied
                        // to the redo action names.
                        foreach ( string item in editContext.RedoActions )
                        {
                            redoStack.Add( new NumberedUndoItem( item, ++i ) );
                            if ( i >= maxItems )
                                break;
                        }
                    }
                }
                else
                    redoStack = null;

                return redoStack;
            }
        }

        private void OnUndoChanged( object sender, EventArgs args )
        {
            // The cache is cleared before notifying, so a binding that re-reads UndoStack in
            // response gets a freshly built list.
            undoStack = null;
            OnPropertyChanged( "UndoStack" );
        }

        private void OnRedoChanged( object sender, EventArgs args )
        {
            redoStack = null;
            OnPropertyChanged( "RedoStack" );
        }

        public UndoRedoRibbonModelView( IEventBroker eventBroker, IJaldaVexEditContext editContext, int maxItems )
        {
            // Only the event broker is checked for null, and it is not stored; editContext is
            // dereferenced immediately below.
            Requires.NotNull( eventBroker, "event broker" );

            this.editContext = editContext;
            editContext.UndoChanged += OnUndoChanged;
            editContext.RedoChanged += OnRedoChanged;
            this.maxItems = maxItems;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose( bool disposing )
        {
            // The flag makes repeated Dispose calls harmless, because handlers are removed only on
            // the first call.
            if ( !this._disposed )
            {
                if ( disposing )
                {
                    editContext.UndoChanged -= OnUndoChanged;
                    editContext.RedoChanged -= OnRedoChanged;
                }

                _disposed = true;
            }
        }

        #endregion
    }
}
