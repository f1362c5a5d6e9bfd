using System;
using System.Windows.Input;
using ALVATRO.ToolPattern;

namespace JaldaVex.Utility.UndoRedo
{
    /// <summary>
    /// UndoStackItem is used to represent an item from the undo / redo stacks.
    /// </summary>
    public class UndoRedoStackItem : FixedTextMenuButtonItem
    {
        /// <summary>
        /// A command used to execute an undo or redo request.
        /// </summary>
        internal class UndoItemCommand : ICommand
        {
            #region CanExecuteChanged event
            public event EventHandler CanExecuteChanged;
            #endregion

            private IUndoRedoExecutor executor;
            private int count;           

            #region Constructors
            internal UndoItemCommand(IUndoRedoExecutor executor, int count)
            {
                this.executor = executor;
                this.count = count;             
            }
            #endregion

            #region public methods
            public bool CanExecute(object parameter)
            {
                // Always executable; availability is governed by which entries currently exist in
                // the menu.
                return true;
            }

            public void Execute(object parameter)
            {
                this.executor.Execute(count);
            }          
            #endregion
        }

        private readonly UndoItemCommand undoItemCommand;

        /// <summary>
        /// Gets the command.
        /// </summary>
        /// <value>The command.</value>
        public override ICommand Command
        {
            get { return this.undoItemCommand; }
        }

        /// <summary>
        /// The header becomes the action text followed by "#" and the order, e.g. "Move#3" for the
        /// third entry.
        /// </summary>
        public UndoRedoStackItem(string text, int order, IUndoRedoExecutor executor)
            : base(text + "#" + order)
        {          
            // The order is the step count, so picking the third entry undoes or redoes three
            // actions at once.
            this.undoItemCommand = new UndoItemCommand(executor, order);
        }
    }
}
