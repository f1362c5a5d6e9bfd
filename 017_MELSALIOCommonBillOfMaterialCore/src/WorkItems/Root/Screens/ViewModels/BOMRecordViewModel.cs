using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Resources.BillOfMaterial;
using MELSALIO.Common.Utilities;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels
{
    /// <summary>
    /// Row view model over one bill item, holding child rows for grouped display and notifying the
    /// UI when prices or visibility change.
    /// </summary>
    public class BOMRecordViewModel : ViewModelBase<IItem>, IParent<BOMRecordViewModel>
    {
        private readonly FindViewModelDelegate _findViewModelDelegate;

        private readonly InvalidateDelegate _invalidateItemPriceDelegate;

        private readonly InvalidateDelegate _invalidateGrandTotalDelegate;

        protected GetCultureDelegate GetCultureDelegate { get { return _getCultureDelegate; } }

        private readonly GetCultureDelegate _getCultureDelegate;

        private bool _isVisible = true;

        private bool _isExpanded = true;

        private List<BOMRecordViewModel> _childViewModels = new List<BOMRecordViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="BOMRecordViewModel" /> class.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="findViewModelDelegate">The find view model delegate.</param>
        /// <param name="invalidateGrandTotalDelegate">The invalidate grand total delegate.</param>
        /// <param name="invalidateItemPriceDelegate">The invalidate item price delegate.</param>
        /// <param name="getCultureDelegate">The get culture delegate.</param>
        public BOMRecordViewModel(IItem item, FindViewModelDelegate findViewModelDelegate, InvalidateDelegate invalidateGrandTotalDelegate, InvalidateDelegate invalidateItemPriceDelegate, GetCultureDelegate getCultureDelegate)
            : base(item)
        {
            this._findViewModelDelegate = findViewModelDelegate;
            this._invalidateGrandTotalDelegate = invalidateGrandTotalDelegate;
            this._invalidateItemPriceDelegate = invalidateItemPriceDelegate;
            this._getCultureDelegate = getCultureDelegate;
        }

        /// <summary>
        /// Invalidates the price etc from iitem.
        /// </summary>
        public void InvalidatePrices()
        {
            // Description is raised together with the prices because a price refresh can follow a
            // product change.
            this.OnPropertyChanged("Price");
            this.OnPropertyChanged("TotalPrice");
            this.OnPropertyChanged("DiscountPrice");
            this.OnPropertyChanged("Rate");
            this.OnPropertyChanged("Description");
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is collapsed.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is collapsed; otherwise, <c>false</c>.
        /// </value>
        public bool IsCollapsed
        {
            // Returns the expanded flag as it is, so true means the children are shown.
            get
            {
                return this._isExpanded;
            }

            set
            {
                this._isExpanded = value;
                // Only direct children are updated here; their own IsVisible setters pass the
                // change further down.
                foreach (var viewModel in this._childViewModels)
                {
                    viewModel.IsVisible = this._isExpanded;
                }
            }
        }

        /// <summary>
        /// Gets the reference.
        /// </summary>
        /// <value>
        /// The reference.
        /// </value>
        public virtual string Reference
        {
            get { return this.Data.Reference; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has product attached.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has product attached; otherwise, <c>false</c>.
        /// </value>
        public bool HasProductAttached
        {
            get
            {
                return this.Data.Product != null;
            }
        }

        /// <summary>
        /// Gets the product.
        /// </summary>
        /// <value>
        /// The product.
        /// </value>
        public virtual IProduct Product
        {
            get { return this.Data.Product; }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public virtual string Description
        {
            get
            {
                if (this.Data.Product == null)
                {
                    return string.Empty;
                }

                return this.Data.Product.ShortDescription;
            }
        }

        /// <summary>
        /// Gets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        public virtual int Quantity
        {
            get
            {
                return this.Data.Quantity;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is deletable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is deletable; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeletable
        {
            get
            {
                return this.Data is IAdditionnalItem;
            }
        }

        /// <summary>
        /// Gets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        public string Price
        {
            get
            {
                // Formats with the culture read at each call, so a culture change shows after the
                // next property notification.
                return CultureHelper.Curency(this.Data.ListPrice, this._getCultureDelegate());
            }
        }

        /// <summary>
        /// Gets the total price.
        /// </summary>
        /// <value>
        /// The total price.
        /// </value>
        public virtual string TotalPrice
        {
            get
            {
                return CultureHelper.Curency(this.Data.TotalPrice, this._getCultureDelegate());
            }
        }

        /// <summary>
        /// Gets the discount price.
        /// </summary>
        /// <value>
        /// The discount price.
        /// </value>
        public virtual string DiscountPrice
        {
            get
            {
                double discountPrice = 0;
                // For a group, the discounted price is the sum of its direct children's net prices
                // and not the group's own TotalNetPrice.
                if (this.Data.IsGroup)
                {
                    discountPrice = this.Data.Items.Sum(item => item.TotalNetPrice);
                }
                else
                {
                    discountPrice = this.Data.TotalNetPrice;
                }

                return CultureHelper.Curency(discountPrice, this._getCultureDelegate());
            }
        }

        /// <summary>
        /// Gets or sets the spare.
        /// </summary>
        /// <value>
        /// The spare.
        /// </value>
        public int Spare
        {
            get
            {
                return this.Data.Spare;
            }

            set
            {
                // An unchanged value is ignored, so the price invalidators run only on a real
                // change.
                if (this.Data.Spare != value)
                {
                    this.Data.Spare = value;
                    this.OnPropertyChanged("TotalPrice");
                    this.OnPropertyChanged("DiscountPrice");

                    // Besides this row's own totals, the grand total and item price views depend
                    // on the spare count, so they are invalidated too.
                    this._invalidateGrandTotalDelegate();
                    this._invalidateItemPriceDelegate();
                }
            }
        }

        /// <summary>
        /// Gets Material Type.
        /// </summary>
        public string MaterialType
        {
            get
            {
                if (this.Data.Product == null)
                {
                    return null;
                }

                // Family takes precedence, and Type is used only when Family is null.
                return this.Data.Product.Family ?? this.Data.Product.Type;
            }
        }

        /// <summary>
        /// Gets the rate.
        /// </summary>
        /// <value>
        /// The rate.
        /// </value>
        public double Rate
        {
            get { return this.Data.DiscountRate; }
        }

        /// <summary>
        /// Gets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public string Location
        {
            get
            {
                // Additional items show a fixed translated label rather than their own location.
                if (this.Data is IAdditionnalItem)
                {
                    return Translations.ADDITIONAL_REFERENCE;
                }

                return this.Data.Location;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get
            {
                return this._isVisible;
            }

            set
            {
                this._isVisible = value;
                // Hiding always reaches every descendant. Showing reaches the children only when
                // this row is not a group or is expanded, so a collapsed group keeps its children
                // hidden.
                if (!this.Data.IsGroup || this._isVisible == false || this._isExpanded == true)
                {
                    // Children are found through the lookup delegate from the item's sub-items,
                    // not from the child view model list; a lookup returning null throws here.
                    foreach (BOMRecordViewModel viewModel in this.Data.Items.Select(billItem => this._findViewModelDelegate(billItem)))
                    {
                        viewModel.IsVisible = value;
                    }
                }

                this.OnPropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public IEnumerable<BOMRecordViewModel> Items
        {
            get
            {
                return this._childViewModels;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is group.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is group; otherwise, <c>false</c>.
        /// </value>
        public bool IsGroup
        {
            get { return this.Data.IsGroup; }
        }

        /// <summary>
        /// Gets the depth.
        /// </summary>
        /// <value>
        /// The depth.
        /// </value>
        public int Depth
        {
            get { return this.Data.Depth; }
        }

        /// <summary>
        /// Clears items.
        /// </summary>
        public void Clear()
        {
            this._childViewModels.Clear();
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="generateChange">if set to <c>true</c> [generate change].</param>
        public void AddItem(BOMRecordViewModel item, bool generateChange = true)
        {
            // generateChange is not used, so no change notification is raised.
            this._childViewModels.Add(item);
        }

        /// <summary>
        /// Adds the items.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddItems(IEnumerable<BOMRecordViewModel> items)
        {
            this._childViewModels.AddRange(items);
        }

        /// <summary>
        /// Removes the item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="generateChange">if set to <c>true</c> [generate change].</param>
        /// <returns>a value indecating whether the item has been removed or not.</returns>
        public bool RemoveItem(BOMRecordViewModel item, bool generateChange = true)
        {
            return this._childViewModels.Remove(item);
        }

        /// <summary>
        /// Clones the underlying item recursively.
        /// </summary>
        /// <returns>The clone.</returns>
        public IItem CloneRecursively()
        {
            return this.Data.CloneRecursively();
        }

        /// <summary>
        /// Return a flag indicating whether this collection contains the specified item.
        /// </summary>
        /// <param name="item">Item whose presence into the collection is tested.</param>
        /// <returns>True if the collection contains the specified item, false otherwise.</returns>
        public bool Contains(BOMRecordViewModel item)
        {
            return this._childViewModels.Contains(item);
        }
    }
}
