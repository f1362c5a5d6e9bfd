/*
 * Keeps one shared price list model and one discount list model, loads each from a chosen file or
 * from defaults, and writes the result into the current project as an XML tag file. On first use
 * it copies the default price and discount workbooks from the resources folder into the
 * saved-applications folder. LoadPricing decides which file to read. LoadAndComparePricingFile
 * loads a temporary copy of it, then saves the model to the destination only when CanOverwrite
 * allows, unless the source is the destination itself. CanOverwrite compares file hashes and, when
 * they differ, raises PricingDiscovered so a subscriber can accept or refuse the overwrite.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using MELSALIO.PSxBuilder.AppConverter.V2.Discount;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Price;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers
{
    public class PriceManager
    {
        #region Static fields

        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// _environment is already set when the default paths are built.
        /// </summary>
        private static readonly IEnvironment _environment = ApplicationContext.Environment;
        private static readonly string DefaultExcelPriceFile;
        private static readonly string DefaultExcelDiscountFile;

        #endregion
        #region Members

        private static PriceManager _Instance;
        private Dictionary<FILE_TYPE, MonitoredFile> _monitoredFiles;
        private string _priceFilePath;
        private string _discountFilePath;

        #endregion


        public event EventHandler<PriceListUpdatedEventArgs> PricingDiscovered;

        private PriceListModel _priceListModel = new PriceListModel ();
        private DiscountListModel _discountListModel = new DiscountListModel ();


        #region Constructors

        static PriceManager ()
        {
            DefaultExcelPriceFile = Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.PRICE_XLSX );
            DefaultExcelDiscountFile = Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.DISCOUNT_XLSX );
        }

        private PriceManager ()
        {
            _monitoredFiles = new Dictionary<FILE_TYPE , MonitoredFile> ();


            //copy default Excel file in the application data folder if it's not there already
            if ( !File.Exists ( Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.PRICE_XLSX ) ) )
                File.Copy ( Path.Combine ( _environment.ResourcesPath , Constants.PRICE_XLSX ) ,
                            Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.PRICE_XLSX ) ,
                            true );

            // The discount workbook gets the same treatment. The copy runs only when the target is
            // absent, so an existing copy in the saved folder is never replaced despite the
            // overwrite flag.
            if ( !File.Exists ( Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.DISCOUNT_XLSX ) ) )
                File.Copy ( Path.Combine ( _environment.ResourcesPath , Constants.DISCOUNT_XLSX ) ,
                            Path.Combine ( _environment.SavedApplicationsDirectoryPath , Constants.DISCOUNT_XLSX ) ,
                            true );
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access, so the constructor's file copies happen at that moment rather
        /// than at type load.
        /// </summary>
        public static PriceManager Instance => _Instance ?? ( _Instance = new PriceManager () );

        #region MonitoredFiles

        public IReadOnlyDictionary<FILE_TYPE , MonitoredFile> MonitoredFiles => _monitoredFiles;

        #endregion

        #region PriceModel

        public PriceListModel PriceModel => _priceListModel;

        #endregion

        #region PriceFileHash

        /// <summary>
        /// An empty hash is reported as null, so callers see null both when there is no model and
        /// when there is no hash.
        /// </summary>
        public string PriceFileHash => _priceListModel == null || string.IsNullOrEmpty ( _priceListModel.FileHash ) ? null : _priceListModel.FileHash;

        #endregion

        #region DiscountFileHash

        public string DiscountFileHash => _discountListModel == null || string.IsNullOrEmpty ( _discountListModel.FileHash ) ? null : _discountListModel.FileHash;

        #endregion

        #region PriceFilePath

        public string PriceFilePath => _priceFilePath;

        #endregion

        #region DiscountModel

        public DiscountListModel DiscountModel => _discountListModel;

        #endregion

        #region DiscountFilePath

        public string DiscountFilePath => _discountFilePath;

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Delegates to the price model by reference; the discount list is not consulted.
        /// </summary>
        public IPriceItemDataModel FindPrice (string reference)
        {
            return _priceListModel?.FindPriceFromReference ( reference );
        }

        /// <summary>
        /// Returns false when the chosen source cannot be loaded or the save into the project is
        /// refused. On success it records where the data came from.
        /// </summary>
        public bool LoadPricing ( FILE_TYPE type , string path = null )
        {
            var isExcelFile = false;
            var success = false;

            // Only a given path ending in .xlsx, in any letter case, sets isExcelFile; with no
            // path it stays false.
            if ( path != null ) isExcelFile = Path.GetExtension ( path ).ToLower () == ".xlsx";

            var projectTagFile = (string)null;
            var applicationsTagFile = (string)null;
            var tagFileName = (string)null;
            var model = (IModel)null;
            // Each case picks the model, the project's XML tag file, its bare file name and the
            // default workbook in the saved-applications folder.
            switch ( type )
            {
                case FILE_TYPE.PRICE_FILE:
                    model = _priceListModel;
                    projectTagFile = Path.Combine ( _environment.ProjectFolder , Constants.PRICE_XML );
                    tagFileName = Constants.PRICE_XML;
                    applicationsTagFile = DefaultExcelPriceFile;
                    break;
                case FILE_TYPE.DISCOUNT_FILE:
                    model = _discountListModel;
                    projectTagFile = Path.Combine ( _environment.ProjectFolder , Constants.DISCOUNT_XML );
                    tagFileName = Constants.DISCOUNT_XML;
                    applicationsTagFile = DefaultExcelDiscountFile;
                    break;
            }

            Debug.Assert ( model != null );

            // With no path, the project's own tag file is the source. If it is missing, the
            // saved-applications copy is used, and that copy is first built from the default
            // workbook when it is missing too.
            var target = path;
            if ( target == null )
            {
                target = projectTagFile;
                if ( !File.Exists ( target ) )
                {
                    // firstRun starts true, so an existing saved copy is simply copied into the
                    // project. It turns false only if building that copy fails; then no copy is
                    // made, and the load below finds no file and returns false.
                    var firstRun = true;
                    if ( !File.Exists ( Path.Combine ( _environment.SavedApplicationsDirectoryPath , tagFileName ) ) )
                    {
                        // On a first run the default workbook is loaded, and since no saved XML
                        // exists CanOverwrite allows the save, so the saved XML is written. It is
                        // then copied into the project and loaded below.
                        firstRun = LoadAndComparePricingFile ( model , applicationsTagFile , Path.Combine ( _environment.SavedApplicationsDirectoryPath , tagFileName ) , true );
                    }

                    if ( firstRun ) File.Copy ( Path.Combine ( _environment.SavedApplicationsDirectoryPath , tagFileName ) , projectTagFile , true );
                }
            }

            // When target is the project tag file itself, this only loads it. A given path is
            // loaded and then saved over the project tag file if allowed.
            success = LoadAndComparePricingFile ( model , target , projectTagFile , isExcelFile );
            if ( !success ) return false;

            switch ( type )
            {
                case FILE_TYPE.PRICE_FILE:
                    // Records the given path, or the default workbook path even when the data
                    // actually came from the project tag file.
                    _priceListModel.Data.FileOriginalPath = path ?? applicationsTagFile;
                    _priceFilePath = _priceListModel.Data.FileOriginalPath;
                    break;
                case FILE_TYPE.DISCOUNT_FILE:
                    _discountListModel.Data.FileOriginalPath = path ?? applicationsTagFile;
                    _discountFilePath = _discountListModel.Data.FileOriginalPath;
                    break;
            }

            return true;
        }

        /// <summary>
        /// A missing destination is always writable. Otherwise the destination is loaded and its
        /// hash compared with the model's. Different hashes raise PricingDiscovered and return the
        /// handlers' choice, or true when there are no subscribers. Equal hashes or an unreadable
        /// destination return false, which makes LoadPricing report false.
        /// </summary>
        private bool CanOverwrite ( IModel model , string defaultFilePath )
        {
            if ( !File.Exists ( defaultFilePath ) ) return true;
            // Any model that is not a PriceListModel is treated as a discount list here.
            var modelName = model is PriceListModel ? Constants.PRICE_FILE : Constants.DISCOUNT_LIST_TAG;
            var comp = new DefaultModelBase ( defaultFilePath , modelName );
            if ( comp.Load ().IsOperationSuccessful && comp.Data.FileHash != ( model is PriceListModel ? ( (PriceListModel)model ).Data.FileHash : ( (DiscountListModel)model ).Data.FileHash ) )
            {
                var args = new PriceListUpdatedEventArgs ();
                if ( PricingDiscovered != null )
                    PricingDiscovered.Invoke ( this , args );
                else
                {
                    return true;
                }
                // All handlers share one args object, so with several subscribers the last one to
                // set Overwrite decides.
                return args.Overwrite;
            }

            return false;
        }

        /// <summary>
        /// Returns false when path does not exist or the model fails to load.
        /// </summary>
        private bool LoadAndComparePricingFile ( IModel model , string path , string defaultPath , bool convert = false )
        {
            if ( !File.Exists ( path ) ) return false;

            // The model loads from a copy named <name>.<random>.<ext> in the temporary project
            // folder, which keeps the original extension. The copy is deleted right after loading.
            var tempPath = Path.Combine ( ApplicationContext.Environment.TmpProjectFolder , Path.GetFileNameWithoutExtension ( path ) + "." + Path.GetRandomFileName () + Path.GetExtension ( path ) );
            if ( File.Exists ( tempPath ) ) File.Delete ( tempPath );
            File.Copy ( path , tempPath );
            var priceResult = model.Load ( new FileEventArgs ( tempPath ) );
            File.Delete ( tempPath );

            if ( !priceResult.IsOperationSuccessful ) return false;

            // This is an ordinal string comparison. A source that is the destination itself is
            // only loaded, never compared or saved back.
            if ( path == defaultPath ) return true;

            // The model is saved once to a random temporary file before the hash check in
            // CanOverwrite.
            var tempSavePath = Path.Combine ( _environment.TmpProjectFolder , Path.GetRandomFileName () );
            model.Save ( new FileEventArgs ( tempSavePath ) );
            if ( CanOverwrite ( model , defaultPath ) )
            {
                model.Save ( new FileEventArgs ( defaultPath ) );
            }
            else return false;

            return true;
        }

        #endregion
    }
}
