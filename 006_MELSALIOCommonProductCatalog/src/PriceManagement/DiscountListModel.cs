/*
 * Loads a discount list from XML or from the first sheet of an Excel workbook and pushes it into
 * the shared DiscountManager. InternalOpen picks the loader by file extension, upgrades XML data
 * stored with another version, then rebuilds DiscountManager from Data.Discounts. FindDiscountRate
 * answers rate queries through Match, which picks the discount whose code fits the longest prefix
 * of the requested code.
 */
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Resources;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	public class DiscountListModel : ModelBase<DiscountListDataModel>
	{
		public const string DISCOUNT_LIST_EXTENSION = "xml";
		public const string EXCEL_DISCOUNT_LIST_SHEET_NAME = "Discount";
		public const string EXCEL_DISCOUNT_HEADER_START_LOCATION = "A1";
		/// <summary>
		/// Used by Match: a hit means the candidate code still has a letter a–z or a digit 1–9
		/// after the matched prefix.
		/// </summary>
		private static Regex anyRemainingCharacter = new Regex("[a-z1-9]+");
		private double NO_DISCOUNT;
		public override string DefaultFileName
		{
			get
			{
				return Resources.BillOfMaterial.Constants.DISCOUNT_XLSX;
			}
		}
		public override int CurrentMajorVersion
		{
			get
			{
				return 2;
			}
		}
		public DiscountListModel()
		{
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
				// XML stored with a version other than the current one goes through Convert;
				// InternalConvert below only stamps the current version on Data.
				if (operationResult.IsOperationSuccessful && this.Data.Version != base.CurrentVersion)
				{
					operationResult = this.Convert(new FileEventArgs(fileName));
				}
			}
			else if (fileName.EndsWith(Constants.XLSX_EXTENSION) && !this.LoadExcelFile(fileName))
			{
				operationResult = OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);
			}
			if (operationResult.IsOperationSuccessful)
			{
				// The manager is a process-wide singleton, so each successful open replaces the
				// discounts that every user of DiscountManager sees; the int cast truncates, so a
				// rate of 12.5 is stored as 12.
				DiscountManager.Instance.Clear();
				foreach (IDiscountItemDataModel current in this.Data.Discounts)
				{
					DiscountManager.Instance.Add(current.Code, current.GroupName, (int)current.DiscountRate);
				}
			}
			return operationResult;
		}
		protected override IOperationResult InternalConvert(string fileName = null)
		{
			if (this.Data != null)
			{
				this.Data.Version = base.CurrentVersion;
			}
			return OperationResult.GetGoodOperationResult();
		}
		/// <summary>
		/// Returns 0.0 when nothing matches, and NO_DISCOUNT when there is no data or matching
		/// throws.
		/// </summary>
		public double FindDiscountRate(string code)
		{
			DiscountListDataModel data = this.Data;
			if (data != null && data.Discounts != null && data.Discounts.Count<IDiscountItemDataModel>() != 0)
			{
				try
				{
					double rate = 0.0;
					IDiscountItemDataModel discountItemDataModel = this.Match(code);
					if (discountItemDataModel != null)
					{
						rate = discountItemDataModel.DiscountRate;
					}
					return rate;
				}
				catch
				{
					return this.NO_DISCOUNT;
				}
			}
			return this.NO_DISCOUNT;
		}
		private IDiscountItemDataModel Match(string code)
		{
			IDiscountItemDataModel result = null;
			if (!string.IsNullOrEmpty(code))
			{
				// Tries ever shorter prefixes of the lowercased code, dropping one trailing
				// character each pass, and stops at the first prefix that some discount code
				// accepts.
				for (string tomatch = code.ToLower(); !string.IsNullOrEmpty(tomatch); tomatch = tomatch.Substring(0, tomatch.Length - 1))
				{
					// A discount code accepts the prefix when it starts with it and what follows
					// holds no a–z or 1–9 character. Example: for "ABC12", "abc12" and "abc1" find
					// nothing, then "abc" matches code "abc" or "abc00" but not "abcx".
					result = (from d in this.Data.Discounts
					where d.Code.ToLowerInvariant().StartsWith(tomatch, StringComparison.Ordinal) && !DiscountListModel.anyRemainingCharacter.IsMatch(d.Code.ToLowerInvariant().Substring(tomatch.Length))
					select d).FirstOrDefault<IDiscountItemDataModel>();
					if (result != null)
					{
						break;
					}
				}
			}
			return result;
		}
		public bool LoadExcelFile(string excelFilePath = null)
		{
			List<DiscountItemDataModel> list = new List<DiscountItemDataModel>();
			try
			{
				SLDocument sLDocument = new SLDocument(excelFilePath);
				List<string> sheetNames = sLDocument.GetSheetNames();
				// Only the first sheet is checked, so a workbook whose "Discount" sheet is not
				// first is rejected.
				if (sheetNames.Count == 0 || !sheetNames[0].Equals("Discount"))
				{
					ApplicationContext.Logger.Error("Invalid discount list file : Sheet '{0}' not found.", new object[]
					{
						"Discount"
					});
					return false;
				}
				sLDocument.SelectWorksheet("Discount");
				int row;
				int startColumn;
				SLHelper.GetCellLocation("A1", out row, out startColumn);
				List<string> headers = sLDocument.GetRowValues(row, startColumn, -1, true);
				row++;
				int numberOfRows = sLDocument.GetWorksheetStatistics().NumberOfRows;
				for (; row <= numberOfRows; row++)
				{
					// Each data row is read with the header row's column count; a row giving no
					// values is skipped silently.
					List<string> values = sLDocument.GetRowValues(row, startColumn, headers.Count, false);
					if (values.Count != 0)
					{
						DiscountItemDataModel discountItemDataModel = new DiscountItemDataModel();
						// Two values are code and value; three are code, group name and value; any
						// other count is logged and the row skipped.
						if (values.Count == 2)
						{
							discountItemDataModel.Code = values[0];
							discountItemDataModel.Value = values[1];
						}
						else
						{
							if (values.Count != 3)
							{
								ApplicationContext.Logger.Warning("A cell at row {0} is missing a value, in '{1}' - The row will be ignored.", new object[]
								{
									row,
									excelFilePath
								});
								continue;
							}
							discountItemDataModel.Code = values[0];
							discountItemDataModel.GroupName = values[1];
							discountItemDataModel.Value = values[2];
						}
						list.Add(discountItemDataModel);
					}
				}
				if (list.Count == 0)
				{
					ApplicationContext.Logger.Error("No discount loaded from '{0}'", new object[]
					{
						excelFilePath
					});
					return false;
				}
				// Data is replaced only when at least one row loaded; on every failure path,
				// including exceptions, the previous Data stays.
				this.Data = new DiscountListDataModel
				{
					Discounts = list.ToArray()
				};
				return true;
			}
			catch
			{
				ApplicationContext.Logger.Error("Error while loading discount list '{0}'", new object[]
				{
					excelFilePath
				});
			}
			return false;
		}
	}
}
