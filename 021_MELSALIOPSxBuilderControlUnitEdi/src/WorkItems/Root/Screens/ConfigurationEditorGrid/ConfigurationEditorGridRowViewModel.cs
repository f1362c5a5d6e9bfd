/*
 * Turns one configured item carrying accessories into a grid row: it exposes the item's reference,
 * description and a text list of its accessories, and lets the user select the row and replace its
 * accessory package. InitProfile builds the row's accessory package from the "PACAccessories" and
 * "PACCatalog" catalogs and decides whether the row is selectable. The ItemPackage setter rewrites
 * the model's accessory list from a new package but keeps non-erasable accessories whose family
 * the new package does not cover. Selection changes are written to the model and raised through
 * ItemSelected, and AccessoryList is announced again after every accessory change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreLinq;
using MELSALIO.Common.Utilities;
using System.Windows;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid
{
    /// <summary>
    /// Configuration Editor Grid View Model
    /// </summary>
    public class ConfigurationEditorGridRowViewModel : LegacyViewModelBase
    {
        #region Fields

        /// <summary>
        /// Model
        /// </summary>
        private IItemWithConfAccessory _model;

        /// <summary>
        /// Location
        /// </summary>
        private string _Location;

        /// <summary>
        /// Position
        /// </summary>
        private string _position;

        /// <summary>
        /// Item package
        /// </summary>
        private IItemPackage _itemPackage;

        /// <summary>
        /// Is selectable
        /// </summary>
        private bool _isSelectable;

        #endregion

        #region Events

        /// <summary>
        /// Event Item changed when description is specified
        /// </summary>
        public event ItemChangedEventHandler ItemChanged;

        /// <summary>
        /// Event when item is selected 
        /// </summary>
        public event ItemSelectedEventHandler ItemSelected;

        #endregion

        #region Constructor(s) and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationEditorGridRowViewModel"/> class.
        /// </summary>
        /// <param name="model">Model</param>
        /// <param name="evt">Event</param>
        /// <param name="selEvt">Event Selcted</param>
        public ConfigurationEditorGridRowViewModel(IItemWithConfAccessory model, ItemChangedEventHandler evt, ItemSelectedEventHandler selEvt)
            : base()
        {
            // _model must be set before InitProfile runs, because InitProfile reads Reference and
            // Model.Accessories.
            _model = model;
            // Null handlers are skipped, so a row can be built without listeners.
            if (evt != null)
            {
                ItemChanged += evt;
            }

            if (selEvt != null)
            {
                ItemSelected += selEvt;
            }
            // The package returned here is not stored. This call only sets _isSelectable and
            // announces IsSelectable, and the ItemPackage getter builds the package again on its
            // first read.
            InitProfile();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get the Model related
        /// </summary>
        public IItemWithConfAccessory Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;

                // A null property name tells listeners that any property may have changed, since
                // Reference, Description, AccessoryList and IsSelected all read from _model.
                // _isSelectable and _itemPackage are not recomputed for the new model.
                OnPropertyChanged(null);
            }
        }

        /// <summary>
        /// Get the Model referenceReference
        /// </summary>
        public string Reference
        {
            get
            {
                // The ruggedized reference wins when present. Otherwise the part of Ref before the
                // first dot is used, so "ABC.01" gives "ABC", and a Ref with no dot is returned
                // whole.
                if (!string.IsNullOrEmpty(_model.RuggedizedReference))
                {
                    return _model.RuggedizedReference;
                }
                else
                {
                    return _model.Ref.Split(new char[] { '.' }).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Get the Model Description
        /// </summary>
        public string Description
        {
            get
            {
                return _model.Description;
            }
        }

        /// <summary>
        /// Get the accessory list
        /// </summary>
        public string AccessoryList
        {
            get
            {
                // Rows found not selectable by InitProfile show a fixed message instead of a list.
                if (!_isSelectable)
                {
                    return Translations_EN.ControlUnitEdition_NO_AVAILABLE_ACCESSORY;
                }

                string description = string.Empty;
                if (_model.Accessories != null)
                {
                    // DistinctBy keeps the first accessory for each Ref, so duplicate entries
                    // become one line with a count.
                    List<IConfAccessory> listAccessories = _model.Accessories.DistinctBy(p => p.Ref).ToList();
                    int listCount = listAccessories.Count;
                    int i = 0;
                    foreach (var item in listAccessories)
                    {
                        // A zero quantity is replaced by the number of accessories that share this
                        // Ref. For example, three entries with Ref R, the first at quantity 0,
                        // give the line "R (x3) : ...". The count is written back into the model's
                        // accessory object.
                        if (item == null || item.Quantity == 0)
                        {
                            if (_model.Accessories.Count(p => p.Ref.Equals(item.Ref)) > 0)
                            {
                                item.Quantity = _model.Accessories.Count(p => p.Ref.Equals(item.Ref));
                            }
                            else
                            {
                                item.Quantity = 1;
                            }
                        }

                        description += item.Ref + " (x" + item.Quantity + ") : " + item.Description;
                        // A newline follows every line except the last, so the text has no
                        // trailing line break.
                        if (++i != listCount)
                        {
                            description += "\n";
                        }
                    }
                }

                // A null or empty accessory list ends here with the no-accessory message.
                if (description.Equals(string.Empty))
                {
                    description = Translations_EN.ControlUnitEdition_ACCESSORIES_SELECT_NO_ACCESSORY;
                }

                return description;
            }
        }

        /// <summary>
        /// Get the Model IsSelectable
        /// </summary>
        public Visibility IsSelectable
        {
            get
            {
                // Hidden rather than Collapsed keeps the selector's layout space in the grid.
                if (!_isSelectable)
                {
                    return Visibility.Hidden;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Get or set the Model IsSelected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _model.IsSelected;
            }
            set
            {
                // Writes are ignored for rows that are not selectable, so such rows never change
                // the model's selection.
                if (IsSelectable != Visibility.Visible)
                {
                    return;
                }

                _model.IsSelected = value;
                OnPropertyChanged("IsSelected");
                // This is raised after the model is updated, so handlers receive the new selection
                // state.
                this.OnSelected();
            }
        }

        /// <summary>
        /// Get or set Location
        /// </summary>
        public string Location
        {
            get
            {
                return _Location;
            }
            set
            {
                _Location = value;

                OnPropertyChanged("Location");
            }
        }

        /// <summary>
        /// Get or set position
        /// </summary>
        public string Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;

                OnPropertyChanged("Position");
            }
        }
  
        /// <summary>
        /// Get or set the item package
        /// </summary>
        public IItemPackage ItemPackage
        {
            get
            {
                // The package is built lazily. If InitProfile returns null, the field stays null
                // and the next read tries again.
                if (_itemPackage == null)
                {
                    _itemPackage = InitProfile();
                }

                return _itemPackage;
            }
            set
            {
                // A null package is ignored and leaves the model's accessories unchanged.
                if (value == null)
                {
                    return;
                }

                // The old package's sub-packages are read before the field is replaced, so the
                // package must already exist, for example from an earlier read of the getter.
                List<IItemPackage> catalogAccessoriesList = _itemPackage.Items.ToList();
                _itemPackage = value;

                // remove standard accessories
                var permanentAccessoryList = Model.Accessories.Where(a => !a.CanBeErased).ToList();
                // Of the old sub-packages, only those matching a permanent (non-erasable)
                // accessory are kept, so they can be carried into the new package if needed.
                catalogAccessoriesList = catalogAccessoriesList.Where(i => permanentAccessoryList.Any(a => a.Ref == i.Reference)).ToList();

                Dictionary<IConfAccessory, IProduct> permanentAccessoryDico = new Dictionary<IConfAccessory, IProduct>();
                ICatalog catalog = CatalogManager.Instance.GetCatalog("PACCatalog");
                foreach (var permanentAccessory in permanentAccessoryList)
                {
                    // Each permanent accessory is paired with its catalog product so that product
                    // families can be compared below.
                    permanentAccessoryDico[permanentAccessory] = catalog.GetProductFromReference<IProduct>(permanentAccessory.Ref);
                }

                // The accessory list is rebuilt from the new package. A new accessory is marked
                // non-erasable when it shares a Family with any permanent accessory, because it
                // takes that accessory's place.
                Model.Accessories = new List<IConfAccessory>();
                foreach (var item in _itemPackage.Items)
                {
                    IProduct accessoryProduct = item.Cast<IProduct>();

                    Model.Accessories.Add(new Conf_Accessory()
                    {
                        Ref = accessoryProduct.Reference, 
                        Description = accessoryProduct.ShortDescription, 
                        Quantity = item.Quantity,
                        CanBeErased = !permanentAccessoryDico.Values.Any(p => p.GetPropertyValue("Family") == accessoryProduct.GetPropertyValue("Family"))
                    });
                }

                // Permanent accessories whose Family matches no item in the new package are added
                // back unchanged. For example, a permanent accessory of family F stays when the
                // new package holds no F item, and is dropped when it holds one.
                foreach (var accessory in permanentAccessoryDico.Keys.Where(a => !_itemPackage.Items.Any(i => i.Item.GetPropertyValue("Family") == permanentAccessoryDico[a].GetPropertyValue("Family"))))
                {
                    Model.Accessories.Add(accessory);

                    // remove from catalog accessories
                    var catalogAccessory = catalogAccessoriesList.FirstOrDefault(p => p.Reference == accessory.Ref);
                    if (catalogAccessory != null)
                    {
                        // Its old sub-package moves into the new package and leaves the list, so
                        // it is added only once.
                        _itemPackage.AddPackage(catalogAccessory);
                        catalogAccessoriesList.Remove(catalogAccessory);
                    }

                }
 
                OnPropertyChanged("AccessoryList");
            }
        }

        /// <summary>
        /// Raises the item changed event
        /// </summary>
        protected virtual void OnChanged()
        {
            if (ItemChanged != null)
            {
                // Handlers get the model as sender and no event data.
                ItemChanged(_model, null);
            }
        }

        /// <summary>
        /// Raises the item selected event
        /// </summary>
        protected virtual void OnSelected()
        {
            if (this.ItemSelected != null)
            {
                this.ItemSelected(_model, _model.IsSelected);
            }
        }

        #endregion

        private IItemPackage InitProfile()
        {
            // When either catalog is unavailable, an empty package is returned and _isSelectable
            // keeps its previous value.
            IItemPackage itemPackage = new ItemPackage();

            GenericCatalog accessoriesCatalog = CatalogManager.Instance.GetCatalog("PACAccessories") as GenericCatalog;
            if (accessoriesCatalog == null)
            {
                return itemPackage;
            }

            GenericCatalog catalog = CatalogManager.Instance.GetCatalog("PACCatalog") as GenericCatalog;
            if (catalog == null)
            {
                return itemPackage;
            }

            // Reference is looked up in the accessories catalog first.
            itemPackage.Item = accessoriesCatalog.GetProductFromReference<IProduct>(Reference);
            
            //If product is not found we are in the special case where we have a Robust Reference on configuration and a Standard Reference on Accessories Catalog
            _isSelectable = true;
            if (itemPackage.Item == null)
            {
                // Fallback order: the main catalog by reference, then by its RuggedizedReference
                // field, then an empty Product.
                itemPackage.Item = catalog.GetProductFromReference<Product>(Reference)
                    ?? catalog.GetProductFromFieldName<Product>("RuggedizedReference", Reference)
                    ?? new Product();
                if (itemPackage.Item == null)
                {
                    _isSelectable = false;
                    OnPropertyChanged("IsSelectable");

                    return null;
                }
            }

            // The row stays selectable only when the accessories catalog's "Accessory" category
            // filter succeeds for this package.
            if (!accessoriesCatalog.FilterByCategoryList<IProduct>(null, null, itemPackage, "Accessory", true).Result)
            {
                _isSelectable = false;
            }
            OnPropertyChanged("IsSelectable");

            // Each distinct accessory Ref in the model becomes one sub-package whose quantity is
            // the count of that Ref. For example, accessories R, R, S give R x2 and S x1.
            // Model.Accessories must be non-null here.
            itemPackage.Quantity = 1;
            foreach (var acc in Model.Accessories.DistinctBy(a => a.Ref))
            {
                itemPackage.AddPackage(new ItemPackage() { Item = accessoriesCatalog.GetProductFromReference<IProduct>(acc.Ref), Quantity = Model.Accessories.Count(a => a.Ref == acc.Ref), Reference = acc.Ref });
            }

            return itemPackage;
        }

        public void RemoveAccessories()
        {
            // Nothing is removed when the package has no sub-packages.
            if (!ItemPackage.Items.Any())
            {
                return;
            }

            // The loop iterates a copy because Model.Accessories is changed inside it, and
            // removing from the list being enumerated would throw.
            List<IConfAccessory> accessories = Model.Accessories.ToList();
            foreach (var accessory in accessories)
            {
                // Only erasable accessories are removed, each together with the first sub-package
                // of the same reference. Permanent accessories stay in both the model and the
                // package.
                if (accessory.CanBeErased)
                {
                    var package = ItemPackage.Items.FirstOrDefault(i => i.Reference == accessory.Ref);
                    if (package != null)
                    {
                        ItemPackage.RemovePackage(package);
                    }
                    Model.Accessories.Remove(accessory);
                }
            }

            OnPropertyChanged("AccessoryList");
        }
    } 
}
