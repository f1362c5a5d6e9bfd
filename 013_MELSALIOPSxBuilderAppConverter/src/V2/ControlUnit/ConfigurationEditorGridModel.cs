/*
 * Editor model that loads, holds and saves one legacy control-unit configuration. Init only checks
 * that the catalog manager has a catalog named PACCatalog. Load reads through a ConfigurationModel
 * and keeps the result as Root. Save writes Root back through the same ConfigurationModel and then
 * announces the change on the application event manager. IsConfigurationEmpty tells whether Root
 * reaches at least a first rack.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using log4net;
using MELSALIO.PSxBuilder.AppConverter.V2.ControlUnitOld;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event;

namespace MELSALIO.PSxBuilder.AppConverter.V2.ControlUnit
{
    /// <summary>
    /// Represents the data model for the configuration editor grid.
    /// </summary>
    public class ConfigurationEditorGridModel : LegacyOldModelBase
    {
        #region Private Field

        private ICatalog _catalog = null;
        private ILogger _log = ApplicationContext.Logger;
        private ConfigurationBuilder.ConfigurationBuilder _confBuilder = null;

        /// <summary>
        /// _confModel does the file reading and writing. Load and Save both go through this one
        /// instance, and Save copies Root into its Conf before writing.
        /// </summary>
        private ConfigurationModel _confModel = null;

        private ILegacyConfiguration _dataModel;
        #endregion Private Field

        public ConfigurationEditorGridModel()
        {
            this._confBuilder = ConfigurationBuilder.ConfigurationBuilder.Instance;
            this._confModel = new ConfigurationModel();
        }

        #region Public Properties

        /// <summary>
        /// Root is null until a Load succeeds or a caller sets it, and Save refuses to run while it
        /// is null.
        /// </summary>
        public ILegacyConfiguration Root
        {
            get { return _dataModel; }
            set { _dataModel = value; }
        }

        
        #endregion Public Properties

        #region Public Methods

        public override bool Init(string path)
        {
            // Returns false when no catalog named PACCatalog is found, which leaves _catalog null.
            this._catalog = CatalogManager.Instance.GetCatalog("PACCatalog");
            if (this._catalog == null)
                return false;

            return true;
        }

        public override bool Load(string path)
        {
            // A failed load returns false, and the cast throws when the loaded configuration is not
            // ConfigurationV3.
            bool loaded = this._confModel.Load(path);
            if (!loaded)
                return false;
            this._dataModel = (ControlUnitOld.ConfigurationV3)this._confModel.Conf;
            return true;
        }

        public override bool Save(string path)
        {
            // A null Root returns false before anything is written, so no ModelUpdated event is
            // raised.
            if (this.Root==null)
                return false;

            this._confModel.Conf = this._dataModel;
            bool saved = this._confModel.Save(path);
            if (!saved)
                return false;

            ModelEventArgs args = new ModelEventArgs(this.Root);
            // The ModelUpdated notification is raised only after a successful save.
            ApplicationContext.EventManager.Raise(new Utilities.Event.Event(EventType.Notification,
                                                                            "ModelUpdated",
                                                                            args,
                                                                            Constants.ControlUnitEdition_MODULE_NAME));

            return true;
        }

        #endregion Public Methods

        #region Public Properties

        public bool IsConfigurationEmpty
        {
            get
            {
                // The chain short-circuits from the top, so no null is dereferenced. Only the
                // first bus, first drop and first rack are examined: a Root whose Bus[0] has an
                // empty Drop list counts as empty even if a second bus has racks.
                return this.Root==null ||
                        this.Root.Bus == null || this.Root.Bus.Count == 0 ||
                            this.Root.Bus[0].Drop == null || this.Root.Bus[0].Drop.Count == 0 || this.Root.Bus[0].Drop[0] == null ||
                                this.Root.Bus[0].Drop[0].Rack == null || this.Root.Bus[0].Drop[0].Rack.Count == 0 || this.Root.Bus[0].Drop[0].Rack[0] == null;
            }
        }

        #endregion Public Properties
    }
}
