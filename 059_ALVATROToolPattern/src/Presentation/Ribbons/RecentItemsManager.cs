using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CommonServiceLocator;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.ToolPattern.Presentation.Ribbons
{
	/// <summary>
	/// Manager of the recent items.
	/// </summary>
	public class RecentItemsManager : ObservableCollection<IRecentItemViewModel>, IRecentItemsManager, IController
	{
		private ILocalizedData localizedCategory;
		private readonly IPersonalizationService personalizationService;
		private readonly string itemsStoreParameterName;
		private readonly IServiceLocator serviceLocator;
		private int _maxItemsCount;

		/// <summary>
		/// Setting the value trims the list from the end at once. It starts at zero, so anything
		/// loaded earlier stays untrimmed until it is set.
		/// </summary>
		public int MaxItemsCount
		{
			get { return _maxItemsCount; }
			set
			{
				_maxItemsCount = value;
				OnMaxItemsCountChanged();
				OnPropertyChanged("MaxItemsCount");
			}
		}

		public string Category
		{
			get
			{
				// Returns an empty string until the localized data is available.
				if (localizedCategory.Data == null)
					return string.Empty;
				return localizedCategory.Data.ToString();
			}
		}

		public string TypeId { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="RecentItemsManager"/> class.
		/// </summary>
		/// <param name="personalizationService">The service used to access personalization repository.</param>
		/// <param name="itemsStoreParameterName">The name of the parameter</param>
		/// <param name="serviceLocator">The service locator used to create recent item view models.</param>
		public RecentItemsManager(IServiceLocator serviceLocator, IPersonalizationService personalizationService, string itemsStoreParameterName, ILocalizedData localizedCategory, string typeId)
		{
			Requires.NotNull(serviceLocator, "serviceLocator");
			Requires.NotNull(personalizationService, "personalizationService");
			Requires.NotNullOrEmpty(itemsStoreParameterName, "itemsStoreParameterName");
			Requires.NotNull(localizedCategory, "localizedCategory");
			Requires.NotNullOrEmpty(typeId, "typeId");
			
			this.serviceLocator = serviceLocator;
			this.personalizationService = personalizationService;
			this.itemsStoreParameterName = itemsStoreParameterName;
			this.localizedCategory = localizedCategory;
			TypeId = typeId;

			// These subscriptions keep this manager reachable from the services until Dispose
			// removes them.
			this.localizedCategory.PropertyChanged += OnLocalizedCategoryPropertyChanged;

			this.personalizationService.SaveRequested += OnPersonalizationServiceSaveRequested;
			this.personalizationService.LoadRequested += OnPersonalizationServiceLoadRequested;

			workItem = null;

			// Runs after the subscriptions, so the list starts with whatever is already stored.
			LoadItems();
		}

		/// <summary>
		/// Loads the list of items from personalization repository.
		/// </summary>
		private void LoadItems()
		{
			var items = personalizationService.GetValue<List<RecentItemsSettings>>(itemsStoreParameterName);
			// When nothing is stored, the current items are kept rather than cleared.
			if (items != null)
			{
				ClearRecentItems();
				for (int i = 0; i < items.Count; i++)
				{
					Add(CreateRecentItemViewModel(items[i]));
				}
			}
		}

		/// <summary>
		/// Saves the list of items to personalization repository.
		/// </summary>
		private void SaveItems()
		{
			// Stores the models in list order, so pinning and position survive a save and load.
			var items = new List<RecentItemsSettings>();
			for (int i = 0; i < Count; i++)
			{
				items.Add(this[i].Model);
			}

			personalizationService.SetValue(itemsStoreParameterName, items);
		}

		/// <summary>
		/// Clears all the recent items.
		/// </summary>
		public void ClearRecentItems()
		{
			Clear();
		}

		private void OnMaxItemsCountChanged()
		{
			TrimItems();
		}

		public void AddItem(RecentItemsSettings item)
		{
			AddItem(item, false);
		}

		/// <summary>
		/// Adds an item to the list while preserving original order of items.
		/// </summary>
		/// <param name="item">Item to add to the list.</param>
		/// <param name="forceOrder">Whether to use <see cref="RecentItemsSettings.Order"/> property of <paramref name="item"/> to determine position item. In case this value is <see langword="true" />, and current count of items is less that than required position, than the item will be added in the last available position.</param>
		public void AddItem(RecentItemsSettings item, bool forceOrder)
		{
			Requires.NotNull(item, "item");

			// Forced order puts the item at Order - 1, capped at the end of the list. With Count 3,
			// MaxItemsCount 5 and Order 5, index = min(4, 3) = 3. Order above MaxItemsCount
			// adds nothing.
			if (forceOrder)
			{
				int index = Math.Min(GetIndexForRecentItem(item), Count);
				if (index >= 0)
				{
					var viewModelItem = CreateRecentItemViewModel(item);
					AddItemInPosition(viewModelItem, index);
					UpdateOrder(index);
					// Duplicates are not checked here, so the same item can appear twice.
					TrimItems();
				}
			}
			else if (!ItemExists(item))
			{
				// The new item goes above the first unpinned item, below any pinned ones at the
				// top. When every slot is pinned and the list is full, it is dropped.
				int index = GetFirstNonConstrainedIndex();
				if (index >= 0)
				{
					var viewModelItem = CreateRecentItemViewModel(item);
					AddItemInPosition(viewModelItem, index);
					ShuffleNonPinnedItems(index);
					UpdateOrder(index);
					// Renumbers from the insertion point, so every later item's Order again equals
					// its position + 1.
					TrimItems();
				}
			}
		}

		private bool ItemExists(RecentItemsSettings item)
		{
			// Matching uses name and description only.
			if (this.FirstOrDefault(ri => ri.Model.ItemName == item.ItemName && ri.Model.ItemDescription == item.ItemDescription) != null)
				return true;

			return false;
		}

		/// <summary>
		/// Shuffles non-pinned items only.
		/// </summary>
		/// <param name="startingIndex">Starting index to shuffle from.</param>
		private void ShuffleNonPinnedItems(int startingIndex)
		{
			if (Count > startingIndex + 1)
			{
				// Walks down from the insertion point; each pinned item found one place lower is
				// moved up by one.
				for (int i = startingIndex + 1; i < Count; i++)
				{
					if (i + 1 < Count && this[i + 1].Model.IsPinned)
						this.Move(i + 1, i);
				}
			}
		}

		/// <summary>
		/// Removes extra items based on <see cref="MaxItemsCount"/> value.
		/// </summary>
		private void TrimItems()
		{
			// Always removes from the end, whether or not the last item is pinned.
			while (Count > MaxItemsCount)
			{
				Remove(this[Count - 1]);
			}
		}

		/// <summary>
		/// Updates items order starting from <paramref name="startingIndex"/>.
		/// </summary>
		/// <param name="startingIndex">Starting index to update the order from.</param>
		private void UpdateOrder(int startingIndex)
		{
			for (int i = startingIndex; i < Count; i++)
			{
				this[i].Model.Order = GetOrderForRecentItem(i);
			}
		}

		/// <summary>
		/// Adds item with <paramref name="item"/> at specified <paramref name="position"/>.
		/// </summary>
		/// <param name="item">Item to add to the list.</param>
		/// <param name="position">Position to add <paramref name="item"/> at.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><paramref name="position"/> is out of range [0; <see cref="Collection{T}.Count"/>].</exception>
		private void AddItemInPosition(IRecentItemViewModel item, int position)
		{
			// Count itself is allowed, which appends to the end.
			Requires.InRange(position, 0, Count, "position");

			Insert(position, item);
		}

		/// <summary>
		/// Gets index of the first non-pinned item.
		/// </summary>
		/// <returns>Index of the first non-pinned item, the end of the list if all items are pinned and there is room left, or -1 otherwise.</returns>
		private int GetFirstNonConstrainedIndex()
		{
			int index = -1;

			for (int i = 0; i < Count; i++)
			{
				if (!this[i].Model.IsPinned)
				{
					index = i;
					break;
				}
			}

			// When all items are pinned, the end of the list is used only while there is room.
			if (index == -1 && Count < MaxItemsCount)
			{
				index = Count;
			}

			return index;
		}

		/// <summary>
		/// Gets position to insert <paramref name="item"/> at.
		/// </summary>
		/// <param name="item">Item being added to the list.</param>
		/// <returns>Position to insert <paramref name="item"/> at</returns>
		private int GetIndexForRecentItem(RecentItemsSettings item)
		{
			// Order is 1-based, so 1 maps to index 0; a value above MaxItemsCount gives -1,
			// meaning no position.
			if (item.Order <= MaxItemsCount)
				return item.Order - 1;
			return -1;
		}

		/// <summary>
		/// Gets item order.
		/// </summary>
		/// <param name="index">Item index.</param>
		/// <returns>Item order for specified <paramref name="index"/>.</returns>
		private int GetOrderForRecentItem(int index)
		{
			return index + 1;
		}

		private void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Creates recent item view model. May be overriden to provide more derived view model.
		/// </summary>
		/// <param name="itemSettings">Recent item settings.</param>
		/// <returns>Created <see cref="IRecentItemViewModel" />.</returns>
		protected virtual IRecentItemViewModel CreateRecentItemViewModel(RecentItemsSettings itemSettings)
		{
			// Registers this manager as the IController for resolution, so the view model gets the
			// manager that owns it.
			var newItem = serviceLocator.With<IController>(this).GetInstance<IRecentItemViewModel>();
			newItem.Model = itemSettings;

			return newItem;
		}

		#region Event Handlers

		private void OnPersonalizationServiceLoadRequested(object sender, EventArgs e)
		{
			LoadItems();
		}

		private void OnPersonalizationServiceSaveRequested(object sender, EventArgs e)
		{
			SaveItems();
		}

		private void OnLocalizedCategoryPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnPropertyChanged("Category");
		}

		/// <summary>
		/// Only detaches event handlers; the items themselves are left alone.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				localizedCategory.PropertyChanged -= OnLocalizedCategoryPropertyChanged;
				personalizationService.LoadRequested -= OnPersonalizationServiceLoadRequested;
				personalizationService.SaveRequested -= OnPersonalizationServiceSaveRequested;
			}
		}

		#endregion

		#region IController Members

		private WorkItem workItem;

		public WorkItem WorkItem
		{
			get { return workItem; }
		}

		/// <summary>
		/// Does nothing; it is present to satisfy the IController members.
		/// </summary>
		public void Execute()
		{
		}

		#endregion
	}
}
