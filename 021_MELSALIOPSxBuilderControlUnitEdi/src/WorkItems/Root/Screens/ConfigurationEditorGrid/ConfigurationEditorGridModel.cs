using System;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ConfigurationBuilder;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Resources;

namespace MELSALIO.PSxBuilder.ControlUnitEdition.Core.WorkItems.Root.Screens.ConfigurationEditorGrid
{
    /// <summary>
    /// Model behind the configuration editor grid. It loads the product catalogue, saves the legacy
    /// configuration and raises a model-changed event after each save.
    /// </summary>
    public class ConfigurationEditorGridModel : LegacyOldModelBase
    {
        #region Fields

        /// <summary>
        /// The log
        /// </summary>
        private ILogger _log = ApplicationContext.Logger;

        /// <summary>
        /// The _catalog
        /// </summary>
        private ICatalog _catalog;

        /// <summary>
        /// The _confBuilder
        /// </summary>
        private IConfigurationBuilder _confBuilder;

        /// <summary>
        /// The _conf model
        /// </summary>
        private ConfigurationModel _confModel;
        /// <summary>
        /// The _data model
        /// </summary>
        private ILegacyConfiguration _dataModel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationEditorGridModel"/> class.
        /// </summary>
        public ConfigurationEditorGridModel()
            : base()
        {
            // Every instance uses the shared configuration builder. The conversion model is
            // created once and reused by each save.
            _confBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;
            _confModel = new ConfigurationModel();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the root.
        /// </summary>
        /// <value>The root.</value>
        public ILegacyConfiguration Root { get { return _dataModel; } set { _dataModel = value; } }

        #endregion

        #region IModel implementation

        /// <summary>
        /// Initializes the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public override bool Init(string path)
        {
            // The path is not used here. Init only reports whether the product catalogue can be
            // found, so a caller can stop before any catalogue lookup.
            _catalog = CatalogManager.Instance.GetCatalog("PACCatalog");
            if (_catalog == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Loads the specified path into the root.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public override bool Load(string path)
        {
            bool loaded = _confModel.Load(path);
            _dataModel = _confModel.Conf as ILegacyConfiguration;
            return loaded;
        }

        /// <summary>
        /// Saves the specified path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public override bool Save(string path)
        {
            // With no root there is nothing to write. The caller gets false and no model-changed
            // event is raised.
            if (this.Root == null)
            {
                return false;
            }

            // The root is handed to the conversion model just before writing, so each save uses
            // whatever root is current at that moment.
            _confModel.Conf = _dataModel;
            if (!_confModel.Save(path))
            {
                return false;
            }

            // Raise Model update event
            ApplicationContext.EventManager.Raise(new MELSALIO.Common.Utilities.Event(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", new MELSALIO.Common.Utilities.EventArgs.ModelEventArgs(this.Root), Resources.Constants.ControlUnitEdition_MODULE_NAME));

            // True is returned once the event has been raised; a failed write returns false
            // before it.
            return true;
        }

        /// <summary>
        /// True when the root, the first bus, its first drop or that drop's first rack is missing
        /// or empty. The checks run left to right and stop at the first hit, so no later step reads
        /// a null. The first bus is cast to IConfBusMxx, so another bus type throws here.
        /// </summary>
        public bool IsConfigurationEmpty
        {
            get
            {
                return this.Root == null || this.Root.Bus == null || this.Root.Bus.Count == 0 || ((IConfBusMxx)this.Root.Bus[0]).Drop == null || ((IConfBusMxx)this.Root.Bus[0]).Drop.Count == 0 || ((IConfBusMxx)this.Root.Bus[0]).Drop[0] == null || ((IConfBusMxx)this.Root.Bus[0]).Drop[0].Rack == null || ((IConfBusMxx)this.Root.Bus[0]).Drop[0].Rack.Count == 0 || ((IConfBusMxx)this.Root.Bus[0]).Drop[0].Rack[0] == null;
            }
        }
        #endregion
    }
}
