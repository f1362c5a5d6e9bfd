/*
 * Loads a price list either from XML, through the base class deserializing into
 * PriceListDataModel, or from the first worksheet of an .xlsx workbook, which is parsed row by row
 * into PriceItemDataModel items. Each item keeps its list price both as the original text and as a
 * double parsed with the invariant culture. InternalOpen picks the loader by file extension, sets
 * Data, then rebuilds a dictionary keyed by the lower-cased reference. FindPriceFromReference and
 * FindDescriptionFromReference read only that dictionary, so they return null until an open has
 * succeeded.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Price
{
    /// <summary>
    /// Written as a Price root element with one Item element per price; the interface-typed list is
    /// exposed through a concrete array because XmlSerializer cannot serialize interface types.
    /// </summary>
    [XmlRoot("Price")]
    public class PriceListDataModel : DataModelBase, Interface.Model.IPriceListDataModel
    {
        private string _fileOriginalPath;
        public string FileOriginalPath { get => _fileOriginalPath; set => _fileOriginalPath = value; }

        /// <summary>
        /// Array for deserialization data
        /// </summary>
        [XmlElement("Item")]
        public PriceItemDataModel[] SerializedItems
        {
            // The cast throws InvalidCastException if the list holds any IPriceItemDataModel that
            // is not a PriceItemDataModel.
            get { return _prices.Cast<PriceItemDataModel>().ToArray(); }
            // A null array is ignored and keeps the current items; otherwise the items are copied
            // into a new list.
            set { if (value != null) _prices = new List<IPriceItemDataModel>(value); }
        }

        /// <summary>
        /// List of price items
        /// </summary>
        private List<IPriceItemDataModel> _prices = new List<IPriceItemDataModel>();
        /// <summary>
        /// Ignored by XmlSerializer so that the items are written only once, through
        /// SerializedItems.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<IPriceItemDataModel> Prices
        {
            get { return _prices; }
            // Copies the sequence, so later changes to the caller's collection do not affect this
            // list; null is ignored.
            set { if (value != null) _prices = new List<IPriceItemDataModel>(value); }
        }
    }

    [XmlType("Price")]
    public class PriceItemDataModel : Interface.Model.IPriceItemDataModel
    {
        [XmlAttribute]
        public string Ref { get => _ref; set => _ref = value; }

        [XmlAttribute]
        public string Designation { get => _designation; set => _designation = value; }

        [XmlAttribute]
        public string LongDescription { get => _longDescription; set => _longDescription = value; }

        /// <summary>
        /// Read-only, so it changes only when ListPrice is assigned; it stays 0.0 until then.
        /// </summary>
        public double LocalizedListPrice { get => _price;}

        [XmlAttribute]
        public string ListPrice {
            get => _strPrice;
            set {
                _strPrice = value;
                // Parsing uses the invariant culture, so "12.5" gives 12.5 whatever the user's
                // regional settings are.
                _price = Utilities.Helper.CultureHelper.ConvertStringToDoubleWithInvariantCulture(value);
            }
        }

        [XmlAttribute]
        public string Code { get => _code; set => _code = value; }

        private string _strPrice;
        private string _ref;
        private string _designation;
        private string _longDescription;
        private string _code;
        private double _price = 0.0;
    }

    /// <summary>
    /// Price list managment
    /// </summary>
    public class PriceListModel : ModelBase<PriceListDataModel>
    {
        #region CONSTANTS-------------------------------
        /// <summary>
        /// Extension without a dot; the XML branch of InternalOpen tests Constants.XML_EXTENSION
        /// instead.
        /// </summary>
        public const string PRICE_LIST_EXTENSION = "xml";
        public const string EXCEL_PRICE_LIST_SHEET_NAME = "PriceList";
        public const string EXCEL_PRICE_HEADER_START_LOCATION = "A1";
        /// <summary>
        /// Number of required columns: reference, designation, list price and codification; a fifth
        /// column is read as the long description.
        /// </summary>
        public const int MINIMUM_EXCEL_COLUMN = 4;
        #endregion

        /// <summary>
        /// Dictionnary of prices for final product
        /// </summary>
        private Dictionary<string, IPriceItemDataModel> _prices = new Dictionary<string, IPriceItemDataModel>();

        /// <summary>
        /// Price constructor
        /// </summary>
        public PriceListModel() {}

        /// <summary>
        /// Price class accessor from reference
        /// </summary>
        public IEnumerable<IPriceItemDataModel> Prices => (Data != null) ? _prices.Values : null;

        /// <summary>
        /// Fills Data from the named file and then re-indexes it; a null name fails at once with
        /// ERROR_AT_OPEN.
        /// </summary>
        protected override IOperationResult InternalOpen(string fileName = null)
        {
            IOperationResult result;

            // Underlyings checks
            if (fileName == null)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            
            result = OperationResult.GetGoodOperationResult();

            // The .xml test uses the default culture-sensitive, case-sensitive EndsWith, while
            // .xlsx is matched ignoring case; any other extension loads nothing and keeps the good
            // result with the current Data.
            if (fileName.EndsWith(Constants.XML_EXTENSION))
            {
                // Xml process
                result = base.InternalOpen(fileName);
            }
            else if (fileName.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase))
            {
                // Excel process
                if (!LoadExcelFile(fileName))
                    result = OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
            }

            // The index is rebuilt only on success, so a failed open leaves the previous lookups
            // working.
            if (result.IsOperationSuccessful)
            {
                // Reset dictionnary
                if (_prices == null)
                    _prices = new Dictionary<string, IPriceItemDataModel>();
                else
                    _prices.Clear();

                // Populate dictionnary
                foreach (IPriceItemDataModel item in Data.Prices.Where(item => !_prices.ContainsKey(item.Ref.ToLowerInvariant())))
                    _prices.Add(item.Ref.ToLowerInvariant(), item);
            }

            return result;
        }

        /// <summary>
        /// Case-insensitive lookup through the lower-cased key; an empty or missing index gives
        /// null.
        /// </summary>
        public IPriceItemDataModel FindPriceFromReference(string reference)
        {
            try
            {
                if (_prices != null && _prices.Count > 0)
                {
                    IPriceItemDataModel item = null;
                    
                    // A null reference throws on ToLowerInvariant; the catch below turns that into
                    // a null result.
                    return _prices.TryGetValue(reference.ToLowerInvariant(), out item) ? item : null;
                }
            }
            catch { }
            
            return null;
        }

        /// <summary>
        /// Returns the matching item's Designation, or null when no item matches.
        /// </summary>
        public string FindDescriptionFromReference(string reference)
        {
            IPriceItemDataModel priceItem = FindPriceFromReference(reference);

            return priceItem != null ? priceItem.Designation : null;
        }

        /// <summary>
        /// Load price items from Excel document
        /// </summary>
        /// <remarks>
        /// First sheet needs to be 'PriceList'.
        /// Format of 'PriceList' sheet should be :
        ///      0                   1                               2               3
        /// 0:  Commercial reference     Designation                     List price      Codification
        /// 1:  6049910                 SP PS 11-36/I-R LP              650             BA1002  
        /// 2:  Whatever value works    table with dynami columns and   60              102
        /// 3:  65430                   designation length              99999           205
        /// 4:  ...                                                     ...             ...
        /// 5:  ..                                                      ..              ..
        /// </remarks>
        /// <param name="filename">Excel price list filename</param>
        /// <returns>true if successful</returns>
        protected bool LoadExcelFile(string filename = null)
        {
            // Checked only in debug builds; in release a null name reaches the SLDocument
            // constructor and ends in the catch below.
            Debug.Assert(filename != null);
            List<PriceItemDataModel> priceList = new List<PriceItemDataModel>();
            
            try
            {
                MELSALIO.Common.ExcelLibray.SLDocument xlPriceDocument = new MELSALIO.Common.ExcelLibray.SLDocument(filename);
                // Only the first sheet is checked, and its name must equal PriceList exactly,
                // including case.
                List<string> sheetNames = xlPriceDocument.GetSheetNames();

                // Check sheet 'PriceList' exist
                if (sheetNames.Count == 0 || !sheetNames[0].Equals(EXCEL_PRICE_LIST_SHEET_NAME))
                {
                    ApplicationContext.Logger.Error("Invalid price list file : Sheet '{0}' not found.", true, EXCEL_PRICE_LIST_SHEET_NAME);

                    return false;
                }

                // Read header
                xlPriceDocument.SelectWorksheet(EXCEL_PRICE_LIST_SHEET_NAME);
                SLHelper.GetCellLocation(EXCEL_PRICE_HEADER_START_LOCATION, out int headerRow, out int startColumn);
                // The number of header cells read here sets how many cells are read from every
                // data row.
                List<string> headers = SLHelper.GetRowValues(xlPriceDocument, headerRow, startColumn, -1, true);

                // Read products price
                headerRow++;
                // The row count is used as the last row number and the loop includes it.
                int endRow = xlPriceDocument.GetWorksheetStatistics().NumberOfRows;
                for (int r = headerRow; r <= endRow; r++)
                {
                    List<string> values = SLHelper.GetRowValues(xlPriceDocument, r, startColumn, headers.Count, false);

                    // if no values, the row is empty or need to be ignored 
                    if (values.Count == 0)
                        continue;

                    PriceItemDataModel item = new PriceItemDataModel();

                    // Verify all required column exists
                    if (values.Count != MINIMUM_EXCEL_COLUMN || values.Any(string.IsNullOrEmpty))
                    {
                        // Verify if minimal columns defined are there
                        if (string.IsNullOrEmpty(values[0]))
                        {
                            ApplicationContext.Logger.Error("Product reference is empty at row {0}, in '{1}' - The row will be ignored.", true, r, filename);
                            continue;
                        }
                        if (values.Count > 0 && string.IsNullOrEmpty(values[1]))
                            ApplicationContext.Logger.Warning(string.Format("Product has no designation at row {0}, in '{1}'", r, filename), true);
                        if (values.Count > 1 && string.IsNullOrEmpty(values[2]))
                        {
                            ApplicationContext.Logger.Warning(string.Format("Product has no price defined at row {0}, in '{1}'", r, filename), true);
                            // An empty price becomes "0" so that ListPrice parses to 0.0 instead
                            // of an empty string.
                            values[2] = "0";
                        }
                        if (values.Count > 2 && string.IsNullOrEmpty(values[3]))
                            ApplicationContext.Logger.Warning(string.Format("Product has no codification defined at row {0}, in '{1}'", r, filename), true);
                    }

                    item.Ref = values[0];
                    item.Designation = values[1];
                    item.ListPrice = values[2];
                    item.Code = values[3];
                    // The optional fifth column fills LongDescription; rows without it leave it
                    // null.
                    if (values.Count > 4)
                        item.LongDescription = values[4]; 

                    priceList.Add(item);
                }

                // Check if we have loaded at least one item
                if (priceList.Count == 0)
                {
                    ApplicationContext.Logger.Error("No price loaded from '{0}'", true, filename);
                    return false;
                }

                // Data is replaced only after every row has been read, so an exception part way
                // through keeps the previous list.
                PriceListDataModel data = new PriceListDataModel();
                data.Prices = priceList.ToArray();
                this.Data = data;
                return true;
            }
            catch
            {
                ApplicationContext.Logger.Error("Error while loading price list '{0}'", true, filename);
                return false;
            }
        }

        /// <summary>
        /// Without a name, the default file is the Excel price list.
        /// </summary>
        public override string DefaultFileName => Constants.PRICE_XLSX;
        /// <summary>
        /// Always reports "1.0"; assigned values are discarded.
        /// </summary>
        public string Version { get => "1.0"; set { } }
    }
}
