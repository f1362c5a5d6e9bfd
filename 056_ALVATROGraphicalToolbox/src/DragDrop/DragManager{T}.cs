using System.Windows;
using System.Windows.Controls;
using ALVATRO.GraphicalToolbox.Utils;
using ALVATRO.ToolPattern;

namespace ALVATRO.GraphicalToolbox.DragDrop
{
	/// <summary>
	/// Represents an object used to manage a drag operation.
	/// </summary>
	internal class DragManager<T> : DragManager where T : UIElement
	{
		/// <summary>
		/// Typed copy of the target, so derived managers need no casts.
		/// </summary>
		private readonly T target;


		protected T Target
		{
			get { return target; }
		}


		internal DragManager(T target) : base(target)
		{
			this.target = target;
		}
	}
}
