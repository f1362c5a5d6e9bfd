using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Bindable application menu metadata; each setter raises PropertyChanged even when the value
	/// does not change.
	/// </summary>
	public class ApplicationMenuMetadata: PropertyChangedBase, IApplicationMenuMetadata
	{
		private ApplicationMenuItemType _itemType;
		/// <summary>
		/// A null order leaves the position to whoever reads the metadata.
		/// </summary>
		private int? _order;

		/// <summary>
		/// Gets item type.
		/// </summary>
		/// <value>
		/// Item type.
		/// </value>
		public ApplicationMenuItemType ItemType
		{
			get
			{
				return _itemType;
			}
			set
			{
				_itemType = value;
				OnPropertyChanged("ItemType");
			}
		}

		/// <summary>
		/// Gets item order.
		/// </summary>
		/// <value>
		/// Item order.
		/// </value>
		public int? Order
		{
			get
			{
				return _order;
			}
			set
			{
				_order = value;
				OnPropertyChanged("Order");
			}
		}
	}
}
