using System;
using System.ComponentModel;
using System.Linq;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Validation;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.DeviceBusConfiguration.Core.WorkItems.Root.Screens.ViewModel.CellViewModel
{
    /// <summary>
    ///     View model of a device profile placed on a bus.
    /// </summary>
    public class DeviceProfileViewModel : ChildViewModel<IConfPackage, DeviceListViewModel>, IDataErrorInfo
    {
        #region Private Fields

        /// <summary>
        /// this is the generic logger behind the application
        /// </summary>
        private static ILogger logger = ApplicationContext.Logger;
        #endregion


        #region Ctor

        /// <summary>
        /// Default CTOR of DeviceProfileViewModel
        /// </summary>
        /// <param name="parent">The device list parent (=a device bus).</param>
        /// <param name="model">The device model to use.</param>
        public DeviceProfileViewModel(DeviceListViewModel parent, IConfPackage model)
        {
            this.AttachParent(parent);

            // if there is no model to attach, create one
            if (model != null)
            {
                this.AttachModel(model);
            }

            else
            {
                this.AttachModel(new Conf_Package());
            }

            // Each device view model subscribes to the singleton's rename event; the device list
            // unsubscribes it when it removes the device.
            ProfileManager.Instance.RenameEvent +=
                OnRenameProfileEvent;
            // Defaults to true; only AddDeviceProfileCommandExecute overrides it, through its
            // object initialiser, which runs after this constructor.
            DoesProfileExist = true;
        }
        #endregion


        #region Public Properties

        /// <summary>
        ///     the profile of the catalog matching the name of this device
        /// </summary>
        public IProfile ProductSelectorProfile
        {
            get
            {
                // The catalogue lookup uses the name alone, so after a rename it follows the new
                // name only once Name has been updated.
                return ProfileManager.Instance.GetProfile(Name);
            }
        }

        /// <summary>
        ///     expose the configuration to the view
        /// </summary>
        public IConfigurationBuilder Configuration
        {
            get { return Parent.Configuration; }
        }

        /// <summary>
        ///     the name of the device profile
        /// </summary>
        public string Name
        {
            get
            {
                if (Model == null)
                {
                    logger.Debug("ProfileViewModel.Name.get: DataModel is null");
                    return "";
                }

                return Model.ProfileName;
            }
            set
            {
                if (Model == null)
                {
                    logger.Debug("ProfileViewModel.Name.set: DataModel is null");
                    return;
                }

                // Setting the same name returns early, so no configuration update and no
                // notification happen.
                if (Model.ProfileName == value) return;
                Model.ProfileName = value;

                // The select and create placeholder labels are stored on the model but never
                // pushed to the configuration, since they are not real profiles.
                if (value != Translations_EN.DeviceBusConfiguration_SELECT_PROFILE && value != Translations_EN.DeviceBusConfiguration_CREATE_PROFILE)
                {
                    if (Parent == null ||
                        Parent.Parent == null ||
                        Parent.Model == null ||
                        Parent.Model.DeviceList == null)
                    {
                        logger.Error("Can't rename that profile, there is issues on owner bus");
                        return;
                    }
                    // The whole device list of the bus is pushed back so the configuration
                    // reflects the new name.
                    Configuration.UpdateDeviceList(Parent.Parent.Model, Parent.Model.DeviceList);
                }
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        ///     the quantity of this device on the bus
        /// </summary>
        public int Quantity
        {
            get
            {
                if (Model == null)
                {
                    logger.Debug("ProfileViewModel.Quantity.set: DataModel is null");
                    return 0;
                }

                return Model.Quantity;
            }
            set
            {
                if (Model == null)
                {
                    logger.Debug("ProfileViewModel.Quantity.set: DataModel is null");
                    return;
                }

                if (Model.Quantity == value) return;
                // The model is changed before the owner checks, so with a broken owner chain the
                // new quantity is kept without reaching the configuration or notifying the view.
                Model.Quantity = value;
                if (Parent == null ||
                    Parent.Parent == null ||
                    Parent.Model == null ||
                    Parent.Model.DeviceList == null)
                {
                    logger.Error("Can't update quantity of that profile, there is issues on owner bus");
                    return;
                }
                Configuration.UpdateDeviceList(Parent.Parent.Model, Parent.Model.DeviceList);
                RaisePropertyChanged("Quantity");
            }
        }

        /// <summary>
        ///     Define device profile exists.
        /// </summary>
        public bool DoesProfileExist { get; set; }

        #endregion


        #region Private Functions

        /// <summary>
        /// The manager tells all others manager that the profile has been renamed
        /// </summary>
        /// <param name="sender">The profile manager</param>
        /// <param name="e">The event that has been received</param>
        internal void OnRenameProfileEvent(object sender, RenameProfileEventArgs e)
        {
            // Renames in other catalogue families are ignored.
            if (e.newProfile.CatalogFamily != "Device")
                return;
            if (this.Name == e.oldName)
            {
                this.Name = e.newProfile.Name;
                //raise property of already select profile when user come back to master bus
                this.RaisePropertyChanged(null);

                //raise property of other profile already select by other bus
                foreach (DeviceProfileViewModel profile in this.Parent.SelectedList)
                {
                    profile.RaisePropertyChanged(null);
                }

                // Need to be raised when navigation between bus
                this.RaisePropertyChanged("Name");
            }
        }
        #endregion


        #region Function

        /// <summary>
        /// Called to refresh property that need to be.
        /// This function need to be called when a modification is made somewhere else
        /// </summary>
        public void UpdateQuantity() { this.RaisePropertyChanged("Quantity"); }

        #endregion


        #region Validation
        /// <summary>
        ///     return the error message investigated by the validation model
        ///     so this is what we do to ensure that the configuration is valid
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                BusValidationError validationError  = new BusValidationError();


                switch (propertyName)
                {
                    case "Name":
                        /* Check profile value */
                        validationError = BusModel.ValidateProfileExist(Model, "Device");

                        /* If no error, clear this table element */
                        if (validationError.Result == true) return string.Empty;
                        else return validationError.Messages;

                    case "Quantity":

                        /* Check if the current bus doesn't contain gateway */
                        if (this.Parent != null &&
                            this.Parent.Parent != null &&
                            this.Parent.Parent.BusMaster != null &&
                            this.Parent.Parent.BusMaster.CommunicationMaster != null)
                        {

                            if (this.Parent.Parent.BusMaster.CommunicationMaster is Conf_NetworkGatewayBusMaster)
                            {
                                // When the bus master's communication master is not among its
                                // gateway or module references, quantity is not validated and no
                                // error is shown.
                                if (this.Parent.Parent.BusMaster.ModulesGatewayRefList.Count(reference => reference == this.Parent.Parent.BusMaster.CommunicationMaster.ModuleReference) < 1)
                                    return string.Empty;
                            }
                            else
                            {
                                if (this.Parent.Parent.BusMaster.ModulesList.Count(m => m.ModuleReference == this.Parent.Parent.BusMaster.CommunicationMaster.ModuleReference) < 1)
                                    return string.Empty;
                            }

                        }

                        /* Validate the device count on current network bus */
                        validationError = BusConfigurationModel.ValidateDeviceCountNetworkBus(this.Parent.Parent.Parent.Model, this.Parent.Parent.Model.Name);

                        /* If error, send message */
                        if (validationError.Result == true) return string.Empty;
                        else return validationError.Messages;

                }
                return string.Empty;
            }
        }

        /// <summary>
        ///     return errors listed in the validation model
        /// </summary>
        public string Error
        {
            get { return this["Value"]; }
        }
        #endregion
    }
}
