using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Resources.BillOfMaterial;
using MELSALIO.Common.Utilities;
using MELSALIO.Common.Utilities.EventArgs;
using MELSALIO.Common.Utilities.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
    /// <summary>
    /// This class allow to update a price belong an excel file
    /// so its possible to do modification locally that are not made at the
    /// application updating time
    ///
    /// Create : 03/02/2012
    /// Update : 01/02/2018
    /// </summary>
    public class PriceManager
    {
        /// <summary>
        /// Event that is raised when new discount or price is discovered
        /// in order to allow overwritting since at this point
        /// the discount and price are not synchronized
        /// </summary>
        public event EventHandler<PriceListUpdatedEventArgs> PricingDiscovered;
        /// <summary>
        /// Event that is raised when price are not changed (or at least seems to be not)
        /// </summary>
        public event EventHandler<PriceListUpdatedEventArgs> PriceNotChanged;

        /// <summary>
        /// Instance
        /// </summary>
        private static readonly IEnvironment _environment = ApplicationContext.Environment;
        /// <summary>
        /// Working copies of the spreadsheets live in the saved applications directory so that
        /// edits survive a reinstall of the resources.
        /// </summary>
        private static readonly String DefaultExcelPriceFile = Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.PRICE_XLSX);
        private static readonly String DefaultExcelDiscountFile = Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.DISCOUNT_XLSX);

        private static PriceManager _Instance = null;
        /// <summary>
        /// Files monitored that could be updated. This represents some specific Excel files that contains pricing
        /// or discount list.
        /// </summary>
        private Dictionary<FILE_TYPE, MonitoredFile> _monitoredFiles;
        private PriceListModel _priceListModel = new PriceListModel();
        private string _priceFilePath;
        private DiscountListModel _discountListModel = new DiscountListModel();
        private string _discountFilePath;

        /// <summary>
        /// Seeds the saved applications directory with the bundled spreadsheets the first time, so
        /// the default paths always exist afterwards. Existing user copies are never replaced.
        /// </summary>
        private PriceManager()
        {
            _monitoredFiles = new Dictionary<FILE_TYPE, MonitoredFile>();
            //Check default files exist
            if(!File.Exists(Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.PRICE_XLSX)))
            {
                File.Copy(Path.Combine(_environment.ResourcesPath, Constants.PRICE_XLSX), Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.PRICE_XLSX), true);
            }
            if (!File.Exists(Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.DISCOUNT_XLSX)))
            {
                File.Copy(Path.Combine(_environment.ResourcesPath, Constants.DISCOUNT_XLSX), Path.Combine(_environment.SavedApplicationsDirectoryPath, Constants.DISCOUNT_XLSX), true);
            }
        }

        /// <summary>
        /// Instance singleton
        /// </summary>
        public static PriceManager Instance
        {
            get
            {
                // Lazy creation with no lock, so two threads reaching this at once could each
                // build an instance.
                if(_Instance == null)
                {
                    _Instance = new PriceManager();
                }
                return _Instance;
            }
        }

        /// <summary>
        /// Monitored files
        /// </summary>
        public IReadOnlyDictionary<FILE_TYPE, MonitoredFile> MonitoredFiles { get { return _monitoredFiles; } }
        /// <summary>
        /// Pricing model currently used for pricing
        /// </summary>
        public PriceListModel PriceModel { get { return _priceListModel; } }
        /// <summary>
        /// Price file hash
        /// </summary>
        public string PriceFileHash
        {
            get
            {
                // Turns an empty hash into null, so callers only have to test for null.
                if (_priceListModel == null || String.IsNullOrEmpty(_priceListModel.FileHash))
                    return null;
                return _priceListModel.FileHash;
            }
        }
        /// <summary>
        /// Discount file hash
        /// </summary>
        public string DiscountFileHash
        {
            get
            {
                if (_discountListModel == null || String.IsNullOrEmpty(_discountListModel.FileHash))
                    return null;
                return _discountListModel.FileHash;
            }
        }
        /// <summary>
        /// Path to the the file currently loaded as price
        /// </summary>
        public string PriceFilePath { get { return _priceFilePath; } }
        /// <summary>
        /// Discount list currently used for giving discount out
        /// </summary>
        public DiscountListModel DiscountModel { get { return _discountListModel; } }
        /// <summary>
        /// Path to the file for discount
        /// </summary>
        public string DiscountFilePath { get { return _discountFilePath; } }

        /// <summary>
        /// Find the price of an item using an its reference
        /// </summary>
        /// <param name="reference">Reference of the item</param>
        /// <returns>Returned data if not null</returns>
        public IPriceItemDataModel FindPrice(String reference)
        {
            // FindPrice always searches the price list model and never the discount list.
            if (_priceListModel == null)
                return null;
            return _priceListModel.FindPriceFromReference(reference);
        }

        /// <summary>
        /// Load pricing from an excel file or from a recreation of a price
        /// xml file if the path is null
        /// </summary>
        /// <param name="path">Path to the excel file</param>
        public bool LoadPricing(FILE_TYPE type, string path = null)
        {
            bool result = false;
            bool isExcel = false;

            // Only an .xlsx extension marks the file for conversion; any other given path is
            // loaded as the project XML format.
            if (path != null)
                isExcel = (Path.GetExtension(path).ToLower() == ".xlsx");

            String defaultPath = null, xmlPath = null, xmlFileName = null;
            IModel model = null;

            // An unknown type leaves model and the paths null, and the load below then fails on
            // the missing file.
            switch(type)
            {
                case FILE_TYPE.PRICE_FILE:
                    model = _priceListModel;
                    xmlPath = Path.Combine(_environment.ProjectFolder, Constants.PRICE_XML);
                    xmlFileName = Constants.PRICE_XML;
                    defaultPath = PriceManager.DefaultExcelPriceFile;
                    break;
                case FILE_TYPE.DISCOUNT_FILE:
                    model = _discountListModel;
                    xmlPath = Path.Combine(_environment.ProjectFolder, Constants.DISCOUNT_XML);
                    xmlFileName = Constants.DISCOUNT_XML;
                    defaultPath = PriceManager.DefaultExcelDiscountFile;
                    break;
            }
            
            // With no path, the project XML is loaded instead. When it is missing, it is rebuilt
            // from the saved copy, and on first use that copy is itself produced from the default
            // spreadsheet.
            if (path == null)
            {
                /////////////////
                // NO FILE IS GIVEN
                path = xmlPath;

                if (!File.Exists(path))
                {
                    var wantToUpdate = true;

                    // Converting the default spreadsheet may prompt the user through
                    // PricingDiscovered; a refusal leaves the project XML uncreated, and the load
                    // below then returns false.
                    if(!File.Exists(Path.Combine(_environment.SavedApplicationsDirectoryPath, xmlFileName)))
                    {
                        ////////////////
                        // LOAD DEFAULT CATALOGUE AS MODEL TO USE
                        wantToUpdate = this.LoadAndComparePricingFile(model, defaultPath, Path.Combine(_environment.SavedApplicationsDirectoryPath, xmlFileName), true);
                    }

                    if (wantToUpdate)
                    {
                        /////////////////
                        // CATALOGUE XML CURRENTLY USED ARE NOT UPDATED (OR DOES NOT EXIST, FIRST USE)
                        //so generate it since we will latter save file as XML
                        File.Copy(Path.Combine(_environment.SavedApplicationsDirectoryPath, xmlFileName), xmlPath, true);
                    }
                }
            }
            ////////////////
            //PARSE GIVEN FILE
            result = this.LoadAndComparePricingFile(model, path, xmlPath, isExcel);
            // On failure the current path fields are left untouched, so PriceFilePath still names
            // the previous source.
            if (result == false)
            {
                // Error
                return false;
            }

            switch (type)
            {
                case FILE_TYPE.PRICE_FILE:
                    // Only a price load raises the ModelUpdated notification; a discount load updates its
                    // state silently.
                    this._priceListModel.Data.FileOriginalPath = path ?? defaultPath;
                    this._priceFilePath = this._priceListModel.Data.FileOriginalPath;
                    ApplicationContext.EventManager.Raise(new MELSALIO.Common.Utilities.Event(MELSALIO.Common.Interface.Event.EventType.Notification, "ModelUpdated", new ModelEventArgs(_priceListModel.Data), Constants.Common_Utilities_MODULE_NAME));
                    break;
                case FILE_TYPE.DISCOUNT_FILE:
                    this._discountListModel.Data.FileOriginalPath = path ?? defaultPath;
                    this._discountFilePath = this._discountListModel.Data.FileOriginalPath;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Know if we can overwrite currently used pricing with the new one.
        /// </summary>
        /// <param name="model">Providing new pricingm model</param>
        /// <param name="defaultFilePath">Used file path</param>
        /// <returns>True if we can.</returns>
        private bool CanOverwrite(IModel model, string defaultFilePath)
        {
            if (!File.Exists(defaultFilePath))
                return true;
            // The discount model is looked up by its list tag while prices use the file constant;
            // both tell DefaultModelBase which DTO to read.
            String dtoType = (model is PriceListModel) ? Constants.PRICE_FILE : Constants.DISCOUNT_LIST_TAG;

            IModel defaultModel = new DefaultModelBase(defaultFilePath, dtoType);
            if (defaultModel.Load(null).IsOperationSuccessful)
            {
                // Hashes are compared, not contents, so a spreadsheet saved again with identical
                // values still counts as new pricing.
                if (((IModel<DataModelBase>)defaultModel).Data.FileHash != ((model is PriceListModel) ? ((PriceListModel)model).Data.FileHash : ((DiscountListModel)model).Data.FileHash))
                {
                    var args = new PriceListUpdatedEventArgs();
                    // With no handler attached, new pricing is accepted without asking.
                    if (PricingDiscovered != null) PricingDiscovered(this, args);
                    else return true;
                    return args.Overwrite;
                }
            }
            //file hash being the same, no need to question user
            if (this.PriceNotChanged != null)
                this.PriceNotChanged(this, null);
            // Reached both for identical hashes and when the existing file cannot be loaded, so an
            // unreadable current file is never overwritten.
            return false;
        }

        /// <summary>
        /// Load and compare a file
        /// </summary>
        /// <param name="model">Model to be loaded</param>
        /// <param name="path">Path of the file to be loaded</param>
        /// <param name="defaultPath">Path of the file is going to overwrite</param>
        /// <param name="convert">Need to be convert</param>
        /// <returns></returns>
        private bool LoadAndComparePricingFile(IModel model, String path, String defaultPath, bool convert = false)
        {
            if (!File.Exists(path))
                return false; // Fail

            // Create a tmp copy in order to avoid unwanted exception and avoid read lock
            String tmp = Path.Combine(ApplicationContext.Environment.TmpProjectFolder, Path.GetFileNameWithoutExtension(path) + "." + Path.GetRandomFileName() + Path.GetExtension(path));
            if (File.Exists(tmp))
                File.Delete(tmp);
            File.Copy(path, tmp);

            var result = model.Load(new MELSALIO.Common.Utilities.FileEventArgs(tmp));
            File.Delete(tmp);

            if (!result.IsOperationSuccessful)
                return false; // Fail

            // Loading the target file onto itself needs no comparison or save.
            if (path == defaultPath)
                return true; // Success

            //just update the block that correspond
            //get the model and update it with the current one
            String defaultXmlPath = Path.Combine(_environment.TmpProjectFolder, Path.GetRandomFileName());
            model.Save(new MELSALIO.Common.Utilities.FileEventArgs(defaultXmlPath));

            // The model is already loaded with the new data at this point, so a refused overwrite
            // reloads the in-memory pricing from the file that is kept.
            if (this.CanOverwrite(model, defaultPath))
            {
                model.Save(new MELSALIO.Common.Utilities.FileEventArgs(defaultPath));
            }
            else
            {
                model.Load(new MELSALIO.Common.Utilities.FileEventArgs(defaultPath));
                return false; // Fail
            }

            return true; // Success
        }
    }

    /// <summary>
    /// Pricing list updated event data.
    /// </summary>
    public class PriceListUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Check if user want to overwrite
        /// </summary>
        public bool Overwrite { get; set; }
    }
}
