/*
 * Keeps an ordered, size-bounded list of recent-item view models, each wrapping a
 * RecentItemsSettings model, and stores the models as one list under a single personalization key.
 * The constructor loads that list and subscribes to the personalization service, so the list is
 * reloaded or saved whenever the service raises LoadRequested or SaveRequested; Dispose removes
 * those subscriptions. Every add follows one sequence: pick a slot, insert a new view model,
 * renumber Order from that slot as index plus one, and trim the tail to MaxItemsCount. Forced adds
 * use the item's stored Order as the slot; the other adds use the first unpinned slot and then
 * move pinned items back to their old places, so pinned items keep their position while new or
 * re-added items go above the other unpinned ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using CommonServiceLocator;

using JaldaVex.Business.Interfaces;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Ribbons;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;

namespace JaldaVex.Presentation
{
	/// <summary>
	/// Because it derives from ObservableCollection, each Insert, Move and Remove below raises a
	/// collection-change notification for bound views.
	/// </summary>
	public class RecentItemsManager : ObservableCollection<IRecentItemViewModel>, IRecentItemsManagerEx, IController, IDisposable
	{
		private ILocalizedData localizedCategory;
		private readonly IPersonalizationService personalizationService;
		private readonly string itemsStoreParameterName;
		private readonly IServiceLocator serviceLocator;
		/// <summary>
		/// Starts at 0. LoadItems never trims, but every successful add ends in TrimItems, which
		/// cuts the list to this bound, and both slot lookups reject positions beyond it.
		/// </summary>
		private int _maxItemsCount;
		private WorkItem workItem;

		public int MaxItemsCount
		{
			get
			{
				return _maxItemsCount;
			}
			set
			{
				_maxItemsCount = value;
				// Trimming runs before the property notification, so listeners already see the
				// shortened list.
				OnMaxItemsCountChanged();
				OnPropertyChanged(JaldaVexConstants.Property.MaxItemsCount);
			}
		}

		/// <summary>
		/// Empty when the localized data is null; it is re-announced whenever the localized object
		/// raises PropertyChanged.
		/// </summary>
		public string Category
		{
			get
			{
				return localizedCategory.Data == null ? string.Empty : localizedCategory.Data.ToString();
			}
		}
		public string TypeId
		{
			get;
			private set;
		}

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

			// Dispose(bool) undoes these three subscriptions; until then the service keeps calling
			// LoadItems and SaveItems on this manager.
			this.localizedCategory.PropertyChanged += OnLocalizedCategoryPropertyChanged;
			this.personalizationService.SaveRequested += OnPersonalizationServiceSaveRequested;
			this.personalizationService.LoadRequested += OnPersonalizationServiceLoadRequested;
			this.workItem = null;

			// Nothing is trimmed here, so a stored list longer than MaxItemsCount stays whole
			// until the next add or MaxItemsCount change.
			LoadItems();
		}

		private void LoadItems()
		{
			// When GetValue returns null the current items are kept; any non-null list, even an
			// empty one, replaces them in its stored order.
			List<RecentItemsSettings> settingsList = personalizationService.GetValue<List<RecentItemsSettings>>(itemsStoreParameterName);
			if (settingsList != null)
			{
				ClearRecentItems();
				for (int i = 0; i < settingsList.Count; i++)
				{
					Add(CreateRecentItemViewModel(settingsList[i]));
				}
			}
		}

		public void SaveItems()
		{
			List<RecentItemsSettings> settingsList = new List<RecentItemsSettings>();
			for (int i = 0; i < Count; i++)
			{
				// The saved list holds the view models' own Model instances, so the Order and
				// IsPinned values set by the add paths are what gets stored.
				settingsList.Add((this[i]).Model);
			}
			personalizationService.SetValue(itemsStoreParameterName, settingsList);
		}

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
		/// With forceOrder the item goes to the slot given by its 1-based Order, with no duplicate
		/// check and no pinned shuffle. Otherwise a new item takes the first unpinned slot, and an
		/// existing match is removed and re-inserted there, which moves it to the top of the
		/// unpinned items.
		/// </summary>
		public void AddItem(RecentItemsSettings item, bool forceOrder)
		{
			Requires.NotNull(item, "item");

			if (forceOrder)
			{
				int index = GetIndexForRecentItem(item);
				// The Count check keeps Insert inside the list: Order 5 on a two-item list gives
				// index 4 and the item is dropped.
				if (index >= 0 && index <= Count)
				{
					IRecentItemViewModel view = CreateRecentItemViewModel(item);
					AddItemInPosition(view, index);
					UpdateOrder(index);
					TrimItems();
				}
			}
			else
			{
				if (!ItemExists(item))
				{
					// -1 means every item is pinned and the list is already full, so the item is
					// dropped.
					int index = GetFirstNonConstrainedIndex();
					if (index >= 0)
					{
						IRecentItemViewModel view = CreateRecentItemViewModel(item);
						AddItemInPosition(view, index);
						// Insertion pushed every later item down one place; this moves the pinned
						// ones back up to their old slots.
						ShuffleNonPinnedItems(index);
						UpdateOrder(index);
						TrimItems();
					}
				}
				else
				{
					int index = GetItemViewPostion(item);
					this.RemoveAt(index);
					// Taken after the removal, so it indexes the shortened list.
					int bottom = GetFirstNonConstrainedIndex();
					if (bottom >= 0)
					{
						IRecentItemViewModel view = CreateRecentItemViewModel(item);
						AddItemInPosition(view, bottom);
						ShuffleNonPinnedItems(bottom);
						UpdateOrder(bottom);
						TrimItems();
					}
				}
			}
		}

		/// <summary>
		/// Differs from AddItem only when a match already exists. The stored model then takes
		/// IsPinned, ItemDescription and Metadata from the argument but keeps its name and Order,
		/// and the same view model is moved to the first unpinned slot, which is found before the
		/// update.
		/// </summary>
		public void AddOrModifyItem(RecentItemsSettings item, bool forceOrder)
		{
			Requires.NotNull(item, "item");
			if (forceOrder)
			{
				int index = GetIndexForRecentItem(item);
				if (index >= 0 && index <= Count)
				{
					IRecentItemViewModel view = CreateRecentItemViewModel(item);
					AddItemInPosition(view, index);
					UpdateOrder(index);
					TrimItems();
				}
			}
			else
			{
				if (!ItemExists(item))
				{
					int index = GetFirstNonConstrainedIndex();
					if (index >= 0)
					{
						IRecentItemViewModel view = CreateRecentItemViewModel(item);
						AddItemInPosition(view, index);
						ShuffleNonPinnedItems(index);
						UpdateOrder(index);
						TrimItems();
					}
				}
				else
				{
					int bottom = GetFirstNonConstrainedIndex();
					IRecentItemViewModel view;
					int index = GetItemViewPostion(item, out view);
					UpdateItem(ref view, item);
					// The move is skipped when there is no unpinned slot inside the list, for
					// example when every item is pinned.
					if (bottom >= 0 && bottom < Count)
					{
						MoveToTopFirstNonConstrainedIndex(bottom, index);
					}

					// Renumbers every item, because the move shifts all items between its two
					// positions.
					UpdateOrder(0);
					IRecentItemViewModel refreshedItem = CreateRecentItemViewModel(item);
					// Appends and then removes the last element, which is the one just added. The
					// contents end up unchanged, but two collection-change notifications are
					// raised.
					this.Add(refreshedItem);
					this.RemoveAt(this.Count - 1);
				}
			}
		}

		private static void UpdateItem(ref IRecentItemViewModel dest, RecentItemsSettings source)
		{
			dest.Model.IsPinned = source.IsPinned;
			dest.Model.ItemDescription = source.ItemDescription;
			dest.Model.Metadata = source.Metadata;
		}

		/// <summary>
		/// Match rules: if Metadata has a PATH entry, the ItemName and the PATH value must both
		/// match; if Metadata has no PATH, ItemName alone; if Metadata is null, ItemName and
		/// ItemDescription.
		/// </summary>
		private bool ItemExists(RecentItemsSettings item)
		{
			if (item.Metadata != null)
			{
				if (item.Metadata.ContainsKey(ItemMetadataKey.PATH))
				{
					return (from ri in this
							where ri.Model.ItemName == item.ItemName
								   && ri.Model.Metadata[ItemMetadataKey.PATH] == item.Metadata[ItemMetadataKey.PATH]
							select ri).FirstOrDefault() != null;
				}
				else
				{
					return (from ri in this
							where ri.Model.ItemName == item.ItemName
							select ri).FirstOrDefault() != null;
				}
			}
			else
			{
				if ((from ri in this
					 where ri.Model.ItemName == item.ItemName && ri.Model.ItemDescription == item.ItemDescription
					 select ri).FirstOrDefault() != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		private int GetItemViewPostion(RecentItemsSettings item)
		{
			IRecentItemViewModel view;
			return GetItemViewPostion(item, out view);
		}

		/// <summary>
		/// Returns the first match's index and sets recentItemView to it, or returns -1 and sets it
		/// to null. Unlike ItemExists, null Metadata matches on ItemName alone.
		/// </summary>
		private int GetItemViewPostion(RecentItemsSettings item, out IRecentItemViewModel recentItemView)
		{
			int index = -1;
			int i = 0;
			recentItemView = null;
			bool canCheckMetadata = item.Metadata != null && (item.Metadata).ContainsKey(ItemMetadataKey.PATH);
			foreach (IRecentItemViewModel storedItem in this)
			{
				if (storedItem.Model.ItemName == item.ItemName)
				{
					if (canCheckMetadata)
					{
						if (storedItem.Model.Metadata[ItemMetadataKey.PATH] == item.Metadata[ItemMetadataKey.PATH])
						{
							index = i;
							recentItemView = storedItem;
							break;
						}
					}
					else
					{
						index = i;
						recentItemView = storedItem;
						break;
					}
				}
				i++;
			}
			return index;
		}

		/// <summary>
		/// Example: [B, P, C] with P pinned; inserting A at 0 gives [A, B, P, C]. At i = 1 the
		/// pinned P at index 2 moves to index 1, giving [A, P, B, C], so P is back at its old
		/// index. Consecutive pinned items each move up in turn.
		/// </summary>
		private void ShuffleNonPinnedItems(int startingIndex)
		{
			if (Count > startingIndex + 1)
			{
				for (int i = startingIndex + 1; i < Count; i++)
				{
					if ((i + 1) < Count && this[(i + 1)].Model.IsPinned)
					{
						Move(i + 1, i);
					}
				}
			}
		}

		private void MoveToTopFirstNonConstrainedIndex(int top, int index)
		{
			Requires.InRange(index, 0, Count, "Index");
			Move(index, top);
		}

		private void TrimItems()
		{
			// Drops items from the end whether or not they are pinned.
			while (Count > MaxItemsCount)
			{
				this.Remove(this[Count - 1]);
			}
		}

		/// <summary>
		/// Order is 1-based: the item at index i gets i + 1, which is the inverse of
		/// GetIndexForRecentItem.
		/// </summary>
		private void UpdateOrder(int startingIndex)
		{
			for (int i = startingIndex; i < Count; i++)
			{
				this[i].Model.Order = GetOrderForRecentItem(i);
			}
		}

		private void AddItemInPosition(IRecentItemViewModel item, int position)
		{
			Requires.InRange(position, 0, Count, "position");

			Insert(position, item);
		}

		/// <summary>
		/// Example with MaxItemsCount 5: [P, U] gives 1, [P, P] gives 2 (room left), and five
		/// pinned items give -1.
		/// </summary>
		private int GetFirstNonConstrainedIndex()
		{
			int index = -1;
			for (int i = 0; i < this.Count; i++)
			{
				if (!this[i].Model.IsPinned)
				{
					index = i;
					break;
				}
			}
			if (index == -1 && this.Count < MaxItemsCount)
			{
				index = this.Count;
			}
			return index;
		}

		/// <summary>
		/// Order 3 gives index 2. An Order above MaxItemsCount gives -1, and an Order of 0 or less
		/// gives a negative index that callers reject.
		/// </summary>
		private int GetIndexForRecentItem(RecentItemsSettings item)
		{
			if (item.Order <= MaxItemsCount)
			{
				return item.Order - 1;
			}
			return -1;
		}

		private static int GetOrderForRecentItem(int index)
		{
			return index + 1;
		}

		private void OnPropertyChanged(string propertyName)
		{
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
		}

		protected IRecentItemViewModel CreateRecentItemViewModel(RecentItemsSettings itemSettings)
		{
			// Resolves a new view model through the service locator with this manager supplied as
			// the IController, then attaches the settings object itself as its Model.
			IRecentItemViewModel item =
				serviceLocator.With<IController>(this).GetInstance<IRecentItemViewModel>();
			item.Model = itemSettings;
			return item;
		}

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

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the event subscriptions are released; the items stay in the collection.
		/// </summary>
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

		/// <summary>
		/// Always null: the constructor assigns null and nothing else sets it.
		/// </summary>
		public WorkItem WorkItem
		{
			get { return workItem; }
		}

		public void Execute()
		{
			// Empty...
		}

		#endregion
	}
}
