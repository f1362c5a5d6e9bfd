/*
 * Loads a price list from XML or from the first sheet of an Excel workbook and indexes it by
 * product reference. InternalOpen chooses the loader by file extension. On success it rebuilds
 * _prices from Data.Prices, using lowercased references as keys. FindPriceFromReference and
 * FindDescriptionFromReference then answer case-insensitive lookups from that index, so they
 * return null until an open has succeeded.
 */
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Resources;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	public class PriceListModel : ModelBase<PriceListDataModel>
	{
		public const string PRICE_LIST_EXTENSION = "xml";
		public const string EXCEL_PRICE_LIST_SHEET_NAME = "PriceList";
		public const string EXCEL_PRICE_HEADER_START_LOCATION = "A1";
		public const int MINIMUM_EXCEL_COLUMN = 4;
		private Dictionary<string, IPriceItemDataModel> _prices = new Dictionary<string, IPriceItemDataModel>();
		/// <summary>
		/// Always reports "1.0"; assignments are ignored.
		/// </summary>
		public string Version
		{
			get
			{
				return "1.0";
			}
			set
			{
			}
		}
		public IEnumerable<IPriceItemDataModel> Prices
		{
			get
			{
				// Returns null while no data is loaded; otherwise the indexed items, with
				// duplicate references already collapsed.
				if (this.Data != null)
				{
					return this._prices.Values;
				}
				return null;
			}
		}
		public override string DefaultFileName
		{
			get
			{
				return Resources.BillOfMaterial.Constants.PRICE_XLSX;
			}
		}
		protected override IOperationResult InternalOpen(string fileName = null)
		{
			if (fileName == null)
			{
				return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
			}
			IOperationResult operationResult = OperationResult.GetGoodOperationResult();
			if (fileName.EndsWith(Constants.XML_EXTENSION))
			{
				operationResult = base.InternalOpen(fileName);
			}
			else if (fileName.EndsWith(Constants.XLSX_EXTENSION) && !this.LoadExcelFile(fileName))
			{
				operationResult = OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
			}
			if (operationResult.IsOperationSuccessful)
			{
				if (this._prices == null)
				{
					this._prices = new Dictionary<string, IPriceItemDataModel>();
				}
				else
				{
					this._prices.Clear();
				}
				IEnumerable<IPriceItemDataModel> prices = this.Data.Prices;
				// Where runs lazily inside the loop, so keys added earlier in the same pass filter
				// later items: for references "AB1" then "ab1", only the first item is kept.
				foreach (IPriceItemDataModel current in prices.Where((IPriceItemDataModel item) => !this._prices.ContainsKey(item.Ref.ToLowerInvariant())))
				{
					this._prices.Add(current.Ref.ToLowerInvariant(), current);
				}
			}
			return operationResult;
		}
		public IPriceItemDataModel FindPriceFromReference(string reference)
		{
			try
			{
				if (this._prices != null && this._prices.Count != 0)
				{
					IPriceItemDataModel result = null;
					// The lookup lowercases the reference; a null reference throws inside the try
					// and, like an empty index, yields null.
					return this._prices.TryGetValue(reference.ToLowerInvariant(), out result) ? result : null;
				}
			}
			catch
			{
			}
			return null;
		}
		public string FindDescriptionFromReference(string reference)
		{
			IPriceItemDataModel priceItemDataModel = this.FindPriceFromReference(reference);
			if (priceItemDataModel == null)
			{
				return null;
			}
			return priceItemDataModel.Designation;
		}
		protected bool LoadExcelFile(string filename = null)
		{
			List<PriceItemDataModel> list = new List<PriceItemDataModel>();
			try
			{
				SLDocument sLDocument = new SLDocument(filename);
				List<string> sheetNames = sLDocument.GetSheetNames();
				// The price sheet must be the workbook's first sheet and be named "PriceList".
				if (sheetNames.Count == 0 || !sheetNames[0].Equals("PriceList"))
				{
					ApplicationContext.Logger.Error("Invalid price list file : Sheet '{0}' not found.", true, "PriceList");
					return false;
				}
				sLDocument.SelectWorksheet("PriceList");
				int row;
				int startColumn;
				SLHelper.GetCellLocation("A1", out row, out startColumn);
				List<string> headers = sLDocument.GetRowValues(row, startColumn, -1, true);
				row++;
				int numberOfRows = sLDocument.GetWorksheetStatistics().NumberOfRows;
				for (; row <= numberOfRows; row++)
				{
					List<string> values = sLDocument.GetRowValues(row, startColumn, headers.Count, false);
					if (values.Count != 0)
					{
						PriceItemDataModel priceItemDataModel = new PriceItemDataModel();
						// A complete row has exactly four non-empty values: reference,
						// designation, price and code; other rows are checked one by one below.
						if (values.Count != MINIMUM_EXCEL_COLUMN || values.Any((string v) => string.IsNullOrEmpty(v)))
						{
							// A row without a reference is logged and skipped, while a missing
							// designation or code only logs a warning.
							if (string.IsNullOrEmpty(values[0]))
							{
								ApplicationContext.Logger.Error("Product reference is empty at row {0}, in '{1}' - The row will be ignored.", true, row, filename);
								continue;
							}
							if (values.Count > 0 && string.IsNullOrEmpty(values[1]))
							{
								ApplicationContext.Logger.Warning(string.Format("Product has no designation at row {0}, in '{1}'", row, filename), true);
							}
							if (values.Count > 1 && string.IsNullOrEmpty(values[2]))
							{
								ApplicationContext.Logger.Warning(string.Format("Product has no price defined at row {0}, in '{1}'", row, filename), true);
								// An empty price becomes "0", so the item's LocalizedListPrice is
								// 0.0 instead of the row being dropped.
								values[2] = "0";
							}
							if (values.Count > 2 && string.IsNullOrEmpty(values[3]))
							{
								ApplicationContext.Logger.Warning(string.Format("Product has no codification defined at row {0}, in '{1}'", row, filename), true);
							}
						}
						priceItemDataModel.Ref = values[0];
						priceItemDataModel.Designation = values[1];
						priceItemDataModel.ListPrice = values[2];
						priceItemDataModel.Code = values[3];
						// A fifth value, when present, becomes the long description; any further
						// values are ignored.
						if (values.Count > 4)
						{
							priceItemDataModel.LongDescription = values[4];
						}
						list.Add(priceItemDataModel);
					}
				}
				if (list.Count == 0)
				{
					ApplicationContext.Logger.Error("No price loaded from '{0}'", true, filename);
					return false;
				}
				// Data changes only when at least one row loaded; failures, including exceptions,
				// log an error and return false, leaving the previous Data.
				this.Data = new PriceListDataModel
				{
					Prices = list.ToArray()
				};
				return true;
			}
			catch
			{
				ApplicationContext.Logger.Error("Error while loading price list '{0}'", true, filename);
			}
			return false;
		}
	}
}
