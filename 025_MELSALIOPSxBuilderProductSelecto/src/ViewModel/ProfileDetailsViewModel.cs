/*
 * Summarises one profile for a details panel. Setting Profile shows or collapses the panel and
 * refreshes every binding, while the name, item count and device list are recomputed from the
 * profile on each read. A null profile yields an empty name, a zero count and an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IProduct = MELSALIO.Common.Interface.Product.IProduct;
using System.Windows;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.ViewModel
{
    public class ProfileDetailsViewModel : ViewModelBase
    {
        private IProfile _profile;
        private Visibility _detailsVisibility;

        public ProfileDetailsViewModel()
        {
            // Goes through the setter so DetailsVisibility starts Collapsed; the field's default
            // would be Visible, the first enum value.
            Profile = null;
        }

        public IProfile Profile
        {
            get { return _profile; }
            set
            {
                DetailsVisibility = (value != null) ? Visibility.Visible : Visibility.Collapsed;

                _profile = value;
                // No property name is given because SubProfileCount, ProfileName and DeviceList
                // have no notifications of their own and all depend on Profile.
                OnPropertyChanged(null);
            }
        }

        public Visibility DetailsVisibility
        {
            get { return _detailsVisibility; }
            set
            {
                _detailsVisibility = value;
                OnPropertyChanged("DetailsVisibility");
            }
        }

        public int SubProfileCount
        {
            // Counts only the top-level item packages, not their sub-packages.
            get { return Profile == null ? 0 : Profile.Items.Count(); }
        }

        public string ProfileName
        {
            get { return Profile == null ? String.Empty : Profile.Name; }
        }

        public List<string> DeviceList
        {
            get
            {
                // A new list is built on each read, one level deep: a top-level product's
                // reference, then the references of its product sub-packages. For product A
                // holding products B and C, plus package D holding product E, the result is A, B,
                // C, E.
                var deviceList = new List<string>();

                if (Profile != null)
                {
                    // get each item package in the profile
                    foreach (var selectedItem in Profile.Items)
                    {
                        // if the item package is a product
                        // insert the reference in the device list result
                        if (selectedItem.Item is IProduct)
                        {
                            deviceList.Add(selectedItem.Reference);
                        }

                        // get all the sub packages in the selected item (product or package)
                        // keep only the products
                        // insert their references in the list result
                        deviceList.AddRange(from subPackage in selectedItem.Items
                            where subPackage.Item is IProduct
                            select subPackage.Reference);
                    }
                }

                return deviceList;
            }
        }
    }
}
