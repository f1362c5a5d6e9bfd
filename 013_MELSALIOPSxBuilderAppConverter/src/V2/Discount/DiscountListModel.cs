/*
 * Loads a discount list either from an XML file through the base model or from an Excel workbook
 * read row by row, then registers every loaded entry with DiscountManager. XML data whose version
 * differs from the current one goes through Convert, which only stamps the current version.
 * FindDiscountRate looks up a product code in the loaded Data by trying its longest prefix first
 * and falls back to zero. The Excel loader replaces Data only when at least one row was read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.ProjectInfo;
using MELSALIO.PSxBuilder.AppConverter.V2.Resources;
using System.Text.RegularExpressions;
using MELSALIO.Common.ExcelLibray;
using System.Diagnostics;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Discount
{
    public class DiscountListModel : ModelBase<DiscountListDataModel>
    {
        /// <summary>
        /// Rate returned when there is no data, no matching entry, or the lookup throws.
        /// </summary>
        private double NO_DISCOUNT = 0;

        public const string DISCOUNT_LIST_EXTENSION = "xml";
        public DiscountListModel()
            : base()
        {
        }

        protected override IOperationResult InternalOpen(string fileName = null)
        {
            // A null name fails at once. A name ending in neither the XML nor the XLSX extension
            // keeps the initial good result and goes straight to registration.
            if (fileName == null)
                return OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);

            IOperationResult operationResult = OperationResult.GetGoodOperationResult();

            if (fileName.EndsWith(Constants.XML_EXTENSION))
            {
                operationResult = base.InternalOpen(fileName);

                if (operationResult.IsOperationSuccessful)
                {
                    // Only a version mismatch triggers conversion. Its result replaces the open
                    // result, so a failed conversion also fails the open.
                    if (Data.Version != CurrentVersion)
                    {
                        operationResult = this.Convert(new FileEventArgs(fileName));
                    }
                }


            }
            else
                if (fileName.EndsWith(Constants.XLSX_EXTENSION))
                {
                    if (!LoadExcelFile(fileName))
                        operationResult = OperationResult.GetBadOperationResult(ErrorEnum.ERROR_AT_OPEN);

                }

            if (operationResult.IsOperationSuccessful)
            {
                // Each entry goes to the shared DiscountManager. The int cast drops any fraction,
                // so a rate of 12.7 is registered as 12.
                foreach (IDiscountItemDataModel data in Data.Discounts)
                    DiscountManager.Instance.Add(data.Code, data.GroupName, (int)data.DiscountRate);
            }
            return operationResult;
        }

        protected override IOperationResult InternalConvert(string fileName = null)
        {
            // Conversion only stamps the current version and leaves the entries as they were read.
            if (Data != null)
                Data.Version = CurrentVersion;
            return OperationResult.GetGoodOperationResult();
        }

        public double FindDiscountRate(string code)
        {
            // Null or empty data returns NO_DISCOUNT without any matching.
            if (Data != null && Data.Discounts != null && Data.Discounts.Count() != 0)
            {
                try
                {
                    double rate = 0;
                    var match = Match(code);
                    if (match != null)
                    {
                        rate = match.DiscountRate;
                    }

                    return rate;
                }
                catch
                {
                    return NO_DISCOUNT;
                }
            }
            else
                return NO_DISCOUNT;
        }

        /// <summary>
        /// Returns null for a null or empty code, or when no prefix of the code fits any entry.
        /// </summary>
        private IDiscountItemDataModel Match(string code)
        {
            IDiscountItemDataModel result = null;

            if (!string.IsNullOrEmpty(code))
            {
                string tomatch = code.ToLower();

                while (!string.IsNullOrEmpty(tomatch) && result == null)
                {
                    // An entry fits when its lowercased code starts with the current prefix and
                    // the rest of it holds no letter or non-zero digit. Example: code "ABC123"
                    // against entry "abc100" fails for "abc123" and "abc12", then fits at "abc1"
                    // with remainder "00".
                    result = Data.Discounts.FirstOrDefault(d => d.Code.Length >= tomatch.Length && d.Code.ToLowerInvariant().Substring(0, tomatch.Length) == tomatch && !anyRemainingCharacter.IsMatch(d.Code.ToLowerInvariant().Substring(tomatch.Length)));

                    // Each pass drops one character, so the loop ends once the prefix is empty.
                    // Longer prefixes are tried first, so the most specific entry wins, and list
                    // order settles ties.
                    tomatch = tomatch.Substring(0, tomatch.Length - 1);
                }
            }

            return result;
        }

        /// <summary>
        /// Matches lowercase letters and the digits 1 to 9. '0', spaces and punctuation do not
        /// match, so trailing characters of that kind never disqualify an entry.
        /// </summary>
        private static Regex anyRemainingCharacter = new Regex("[a-z1-9]+");

        /// <summary>
        /// Excel management
        /// </summary>

        public const string EXCEL_DISCOUNT_LIST_SHEET_NAME = "Discount";

        public const string EXCEL_DISCOUNT_HEADER_START_LOCATION = "A1";

        public bool LoadExcelFile(string excelFilePath = null)
        {
            // The assertion acts only in debug builds. Otherwise a null path goes on to the
            // workbook constructor.
            Debug.Assert(excelFilePath != null); // please pass the filename

            List<DiscountItemDataModel> discounts = new List<DiscountItemDataModel>();

            try
            {
                SLDocument xlInputFile = new SLDocument(excelFilePath);

                List<string> sheetnames = xlInputFile.GetSheetNames();

                // The Discount sheet must be the first sheet and its name must match case exactly,
                // or nothing is loaded.
                if (sheetnames.Count == 0 || !sheetnames[0].Equals(EXCEL_DISCOUNT_LIST_SHEET_NAME))
                {
                    ApplicationContext.Logger.Error("Invalid discount list file : Sheet '{0}' not found.", EXCEL_DISCOUNT_LIST_SHEET_NAME);
                    return false;
                }

                xlInputFile.SelectWorksheet(EXCEL_DISCOUNT_LIST_SHEET_NAME);

                int rownumber, columnnumber;

                SLHelper.GetCellLocation(EXCEL_DISCOUNT_HEADER_START_LOCATION, out rownumber, out columnnumber);

                // The header row fixes the column count that bounds every data row read below.
                List<string> headerRow = SLHelper.GetRowValues(xlInputFile, rownumber, columnnumber, -1, true);

                rownumber++;

                int lastRow = xlInputFile.GetWorksheetStatistics().NumberOfRows;

                while (rownumber <= lastRow)
                {
                    List<string> values = SLHelper.GetRowValues(xlInputFile, rownumber, columnnumber, headerRow.Count, false);

                    // Rows with no values are skipped without a warning.
                    if (values.Count != 0)
                    {
                        DiscountItemDataModel discount = new DiscountItemDataModel();
                        // Two cells mean code and value. Three mean code, group name and value.
                        // Any other count is logged and the row is skipped.
                        if (values.Count == 2)
                        {
                            discount.Code = values[0];
                            discount.Value = values[1];
                        }
                        else
                            if (values.Count == 3)
                            {
                                discount.Code = values[0];
                                discount.GroupName = values[1];
                                discount.Value = values[2];
                            }
                            else
                            {
                                ApplicationContext.Logger.Warning("A cell at row {0} is missing a value, in '{1}' - The row will be ignored.", rownumber, excelFilePath);

                                // This increment is needed because continue bypasses the one at
                                // the end of the loop. Without it the same row would be read
                                // forever.
                                rownumber++;
                                continue;
                            }

                        discounts.Add(discount);
                    }

                    rownumber++;
                }

                // An empty result fails the load and leaves the existing Data untouched.
                if (discounts.Count == 0)
                {
                    ApplicationContext.Logger.Error("No discount loaded from '{0}'", excelFilePath);
                    return false;
                }

                DiscountListDataModel data = new DiscountListDataModel();
                data.Discounts = discounts.ToArray();

                // Data is replaced only here, after every row was read, so a failed load never
                // leaves a partial list.
                this.Data = data;

                return true;
            }
            catch
            {
                // Any exception, including one from opening the workbook, is logged and turned
                // into false.
                ApplicationContext.Logger.Error("Error while loading discount list '{0}'", excelFilePath);
                return false;
            }
        }

        public override string DefaultFileName
        {
            get
            {
                return Constants.DISCOUNT_XLSX;
            }
        }

        public override int CurrentMajorVersion
        {
            get
            {
                return 2;
            }
        }
    }
}
