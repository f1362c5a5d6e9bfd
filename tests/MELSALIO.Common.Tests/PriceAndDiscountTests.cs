using System;
using System.IO;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.ProductCatalog.PriceManagement;
using MELSALIO.Common.Utilities;
using Xunit;

namespace MELSALIO.Common.Tests
{
    public class PriceAndDiscountTests
    {
        private readonly TestEnvironment _environment = TestEnvironment.Instance;

        /// <summary>
        /// A workbook made from the shipped one (its header row kept), with the given rows below it.
        /// </summary>
        private string Workbook(string shippedName, params object[][] rows)
        {
            // Given rows start on sheet row 2, below the kept header, with 1-based columns:
            // rows[0][2] goes to cell C2.
            string path = this._environment.NewFile(".xlsx");
            SLDocument document = new SLDocument(Path.Combine(this._environment.ResourcesPath, shippedName));
            for (int row = 0; row < rows.Length; row++)
            {
                for (int column = 0; column < rows[row].Length; column++)
                {
                    object value = rows[row][column];
                    // Only double is written as a number; any other value is cast to string, so an
                    // int here throws InvalidCastException.
                    if (value is double)
                    {
                        document.SetCellValue(row + 2, column + 1, (double)value);
                    }
                    else
                    {
                        document.SetCellValue(row + 2, column + 1, (string)value);
                    }
                }
            }

            document.SaveAs(path);
            return path;
        }

        [Fact]
        public void PriceIsFoundByReferenceInTheLoadedWorkbook()
        {
            // The fifth column is optional: the second row leaves it out.
            string prices = this.Workbook("PriceFile_V2.xlsx",
                new object[] { "TSXP57", "Processor", 1234.5, "PLC1", "Processor with 4 racks" },
                new object[] { "TSXDEY16", "Input module", 210.0, "IO22" });

            Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.PRICE_FILE, prices));

            // The lookup ignores case: "tsxp57" finds TSXP57.
            IPriceItemDataModel price = PriceManager.Instance.FindPrice("tsxp57");
            Assert.Equal(1234.5, price.LocalizedListPrice);
            Assert.Equal("Processor", price.Designation);
            Assert.Equal("PLC1", price.Code);
            Assert.Equal(210.0, PriceManager.Instance.FindPrice("TSXDEY16").LocalizedListPrice);
            Assert.Null(PriceManager.Instance.FindPrice("UNKNOWN"));
            // The workbook was converted to the project's price list.
            Assert.True(File.Exists(Path.Combine(this._environment.ProjectFolder, Resources.BillOfMaterial.Constants.PRICE_XML)));
        }

        [Fact]
        public void RefusedNewPricingKeepsThePricesInUse()
        {
            string kept = this.Workbook("PriceFile_V2.xlsx", new object[] { "TSXP57", "Processor", 100.0, "PLC1" });
            string refused = this.Workbook("PriceFile_V2.xlsx", new object[] { "TSXP57", "Processor", 999.0, "PLC1" });
            Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.PRICE_FILE, kept));

            // Setting Overwrite to false refuses the new file: the load returns false and the
            // earlier prices stay.
            EventHandler<PriceListUpdatedEventArgs> refuse = (sender, args) => args.Overwrite = false;
            PriceManager.Instance.PricingDiscovered += refuse;
            try
            {
                Assert.False(PriceManager.Instance.LoadPricing(FILE_TYPE.PRICE_FILE, refused));
            }
            finally
            {
                // PriceManager is a process-wide instance; a handler left attached would refuse
                // loads in later tests.
                PriceManager.Instance.PricingDiscovered -= refuse;
            }

            Assert.Equal(100.0, PriceManager.Instance.FindPrice("TSXP57").LocalizedListPrice);
        }

        [Fact]
        public void DiscountComesFromTheLongestMatchingCodePrefix()
        {
            // Value is in tenths of the selling price: 900 gives 10 %, 850 gives 15 %.
            string discounts = this.Workbook("Discount_V2.xlsx",
                new object[] { "IO", "Modules", 900.0 },
                new object[] { "IO22", "Input modules", 850.0 });

            Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.DISCOUNT_FILE, discounts));

            DiscountListModel model = PriceManager.Instance.DiscountModel;
            // IO225 matches both IO and IO22 and takes the longer; IO31 matches only IO; PLC1
            // matches no group and gives 0.
            Assert.Equal(15, model.FindDiscountRate("IO22"));
            Assert.Equal(15, model.FindDiscountRate("IO225"));
            Assert.Equal(10, model.FindDiscountRate("IO31"));
            Assert.Equal(0, model.FindDiscountRate("PLC1"));
        }

        [Fact]
        public void NewDiscountFileDropsTheGroupsOfThePreviousOne()
        {
            string first = this.Workbook("Discount_V2.xlsx",
                new object[] { "IO", "Modules", 900.0 },
                new object[] { "PLC", "Processors", 850.0 });
            string second = this.Workbook("Discount_V2.xlsx", new object[] { "IO", "Modules", 900.0 });

            Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.DISCOUNT_FILE, first));
            // 850 gives 15 % for the PLC group of the first file.
            Assert.Equal(15, DiscountManager.Instance.Match("PLC1").Discount);
            Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.DISCOUNT_FILE, second));

            Assert.Equal(10, DiscountManager.Instance.Match("IO22").Discount);
            // The second load replaces the groups, so PLC1 no longer matches anything.
            Assert.Equal(0, DiscountManager.Instance.Match("PLC1").Discount);
        }

        [Fact]
        public void PriceWorkbookWithoutPriceListSheetIsRefused()
        {
            // A discount workbook, which has no PriceList sheet.
            string discounts = this.Workbook("Discount_V2.xlsx", new object[] { "IO", "Modules", 900.0 });

            PriceListModel model = new PriceListModel();
            IEvent logged = null;
            // An Error event of family "UserLog" with no module, as the refused load raises it.
            EventEnabler subscriber = new EventEnabler(new EventPattern(EventType.Error, "UserLog", (theEvent, context) => logged = theEvent));
            ApplicationContext.EventManager.Subscribe(subscriber);
            try
            {
                Assert.False(model.Load(new FileEventArgs(discounts)).IsOperationSuccessful);
            }
            finally
            {
                // The event manager is process-wide, so the subscriber is removed even when the
                // assertion fails.
                ApplicationContext.EventManager.Unsubscribe(subscriber);
            }

            // The error is logged with its value and raised for the user's log.
            Assert.Equal("Invalid price list file : Sheet 'PriceList' not found.", logged.Message);
        }

        [Fact]
        public void LoadedPricesAreAnnouncedOnTheBus()
        {
            string prices = this.Workbook("PriceFile_V2.xlsx", new object[] { "BMXP34", "Processor", 99.0, "PLC1" });
            IEvent received = null;
            // Loaded prices are announced as a MODEL_UPDATED notification under the utilities
            // module name.
            EventEnabler subscriber = new EventEnabler(new EventPattern(EventType.Notification, EventFamilies.MODEL_UPDATED,
                (theEvent, context) => received = theEvent, Resources.BillOfMaterial.Constants.Common_Utilities_MODULE_NAME));
            ApplicationContext.EventManager.Subscribe(subscriber);
            try
            {
                Assert.True(PriceManager.Instance.LoadPricing(FILE_TYPE.PRICE_FILE, prices));
            }
            finally
            {
                ApplicationContext.EventManager.Unsubscribe(subscriber);
            }

            Assert.NotNull(received);
            // The announcement's model arguments carry the loaded price list as Data.
            IPriceListDataModel list = (IPriceListDataModel)((IModelEventArgs)received.EventArgs).Data;
            Assert.NotNull(list);
        }
    }
}
