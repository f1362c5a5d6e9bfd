/*
 * Holds an unchangeable display text and an order number; UndoRedoControl reads the order from a
 * clicked menu entry's header and passes it as the step count to the view model's Undo or Redo.
 */
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Extensibility;
using JaldaVex.Business;

namespace JaldaVex.Utility.UndoRedo
{
    public class NumberedUndoItem
    {
        private string text;
        private int order;
        public string Text
        {
            get
            {
                return text;
            }
        }

        public int Order
        {
            get
            {
                return order;
            }
        }

        public NumberedUndoItem(string text, int order)
        {
            this.text = text;
            this.order = order;
        }
    }
}
