/*
 * Fills a bill-of-material spreadsheet template with project details, a per-control-unit summary
 * and two item listings, then saves it to a given path. DoExport drives the work. It opens the
 * template into the excelFile field, which WriteControlUnitInfo also writes to, and then selects
 * the "Project info", "Project summary", "BOM by reference" and "BOM by area" sheets in turn.
 * WriteControlUnitInfo fills one three-column block of the summary sheet per control unit, and
 * ExportItem walks the item tree recursively for the area listing. Price cells and totals are
 * written only when ArePricesVisible is true, and failures end in a false result rather than an
 * exception, except for non-IO exceptions while saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DocumentFormat.OpenXml.Spreadsheet;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.Interface.Project;
using MELSALIO.Common.Resources.BillOfMaterial;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Interface.Plant.Enum;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    /// The open workbook is held in a field, so WriteControlUnitInfo works only while DoExport has
    /// loaded it, and two overlapping DoExport calls on one instance would share that field.
    /// </summary>
    public class XLSXExporter : BOMExporterBase
    {
        #region Variables

        /// <summary>
        /// DoExport selects four worksheets by name in this template.
        /// </summary>
        private const string DefaultExcelTemplateFileName = "Default_BOM.xlsx";

        private string DefaultExcelTemplateFile;

        /// <summary>
        /// Size of Control Unit Info : a control Unit Info Size should be a multiple of 3 for a good display
        /// </summary>
        private const int ControlUnitSize = 3;

        /// <summary>
        /// Column Reference for Title Header
        /// </summary>
        private const int HeaderReferenceColumn = 2;

        /// <summary>
        /// Column Reference for Configured Product
        /// </summary>
        private const int ConfiguredReferenceColumn = 3;

        /// <summary>
        /// Column Reference for Available Product
        /// </summary>
        private const int AvailableReferenceColumn = 4;

        /// <summary>
        /// The setup
        /// </summary>
        private BillOfMaterialSetupDataModel _setup;

        /// <summary>
        /// The project informations
        /// </summary>
        private IProjectInformation _projectInformation;

        /// <summary>
        /// The excel file
        /// </summary>
        private SLDocument excelFile;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="XLSXExporter"/> class.
        /// </summary>
        /// <param name="setup">The setup.</param>
        /// <param name="arePricesVisibleDelegate">if set to <c>true</c> [are prices visible].</param>
        public XLSXExporter(BillOfMaterialSetupDataModel setup, ExportDelegate arePricesVisibleDelegate)
            : base(arePricesVisibleDelegate)
        {
            this._setup = setup;

            // The full template path is fixed here, but DoExport opens this path afresh on each
            // call, so a template changed on disk is used by the next export.
            this.DefaultExcelTemplateFile = System.IO.Path.Combine(MELSALIO.Common.Utilities.ApplicationContext.Environment.ResourcesPath, DefaultExcelTemplateFileName);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Called when [event received].
        /// </summary>
        /// <param name="theEvent">The event.</param>
        /// <param name="pattern">The pattern.</param>
        public void OnEventReceived(MELSALIO.Common.Interface.Event.IEvent theEvent, MELSALIO.Common.Interface.Event.IEventPattern pattern)
        {
            // Only notifications can carry new project information; every other event type is
            // ignored.
            if (theEvent.Type != MELSALIO.Common.Interface.Event.EventType.Notification)
            {
                // Non-notification events return here without their EventArgs being read.
                return;
            }

            // The cast yields null for any other argument type, and the stored project information
            // is then left as it was.
            MELSALIO.Common.Interface.Project.IProjectInformationChangedEventArgs projectInformationChangedEventArgs = theEvent.EventArgs as MELSALIO.Common.Interface.Project.IProjectInformationChangedEventArgs;
            if (projectInformationChangedEventArgs != null)
            {
                // DoExport reloads _projectInformation from the model at its start, so a value set
                // here lasts only until the next export.
                this._projectInformation = projectInformationChangedEventArgs.ProjectInformation;
            }
        }

        /// <summary>
        /// Exports the item.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="currentLine">The current line.</param>
        /// <param name="item">The item.</param>
        /// <param name="totalPrice">The total price.</param>
        /// <param name="totalNetPrice">The total net price.</param>
        /// <param name="parent">The parent.</param>
        private void ExportItem(SLDocument document, ref int currentLine, IItem item, ref double totalPrice, ref double totalNetPrice, IItem parent = null)
        {
            // Group items produce no row of their own; only their descendants are written, in
            // depth-first order. Example: a root group holding leaves X and Y, starting at row 4,
            // puts X on row 4 and Y on row 5, and currentLine ends at 6, where DoExport writes the
            // totals.
            if (!item.IsGroup)
            {
                document.CopyCellStyle(1, 3, 1, 7);
                document.SetCellValue("A" + currentLine, item.Quantity);
                document.SetCellValue("B" + currentLine, item.Spare);
                document.SetCellValue("C" + currentLine, item.Reference);
                document.SetCellValue("D" + currentLine, item.Description);
                // Column E shows the location of the immediate parent passed by the recursive
                // call, which may be a group; only the top-level call, which passes no parent,
                // uses the item's own FullLocation.
                if (parent == null)
                {
                    document.SetCellValue("E" + currentLine, item.FullLocation);
                }
                else
                {
                    document.SetCellValue("E" + currentLine, parent.FullLocation);
                }

                // The totals grow only here, so with prices hidden columns F to H stay empty and
                // both ref totals keep the values the caller passed in, which is zero from
                // DoExport.
                if (this.ArePricesVisible)
                {
                    document.SetCellValue("F" + currentLine, item.ListPrice);
                    document.SetCellValue("G" + currentLine, item.TotalPrice);
                    document.SetCellValue("H" + currentLine, item.TotalNetPrice);
                    totalNetPrice += item.TotalNetPrice;
                    totalPrice += item.TotalPrice;
                }

                // The row cursor advances only for written rows, so groups leave no gaps between
                // rows.
                currentLine++;
            }

            foreach (IItem subItem in item.Items)
            {
                // The current item becomes the parent of its children whether or not it is a
                // group. currentLine and both totals are passed by ref, so every level of the
                // recursion shares one row cursor and one pair of sums.
                this.ExportItem(document, ref currentLine, subItem, ref totalPrice, ref totalNetPrice, item);
            }
        }

        /// <summary>
        /// Writes the control unit information.
        /// </summary>
        /// <param name="controlUnit">The control unit.</param>
        /// <param name="controlUnitIndex">Index of the control unit.</param>
        private void WriteControlUnitInfo(IControlUnit controlUnit, int controlUnitIndex)
        {
            // A null unit writes nothing, and its column block keeps the template's content.
            if (controlUnit == null)
            {
                return;
            }

            /*************************/
            /* INITIALIZE VARIABLE   */
            /*************************/

            int currentLine = 4;

            // Get control unit Statistics
            IConfigurationStatistics statistics = this.Model.Data.Plant.GetControlUnitStatistics(controlUnit);

            // Set column index
            int columnIndex = ControlUnitSize * controlUnitIndex;
            // Each unit takes ControlUnitSize columns side by side. Example: index 0 uses columns
            // 2, 3 and 4 (header, configured, available), and index 1 gets columnIndex 3 and
            // columns 5, 6 and 7.
            int columnReferenceIndex = HeaderReferenceColumn + columnIndex;
            int columnAvailableProductIndex = AvailableReferenceColumn + columnIndex;
            int columnConfiguratedProductIndex = ConfiguredReferenceColumn + columnIndex;

            /*******************/
            /* COPY STYLE      */
            /*******************/

            // Copy new control unit information from the first one
            if (controlUnitIndex != 0)
            {
                // For units after the first, the block of columns 2 to 4 from row 4 to row 36 is
                // copied, anchored at row 4 of this unit's header column, with widths pasted first
                // and then formats. Row 36 is the last row this method writes, the price row.
                this.excelFile.CopyCell(currentLine, HeaderReferenceColumn, 36, AvailableReferenceColumn, currentLine, columnReferenceIndex, SLPasteTypeValues.Width);
                this.excelFile.CopyCell(currentLine, HeaderReferenceColumn, 36, AvailableReferenceColumn, currentLine, columnReferenceIndex, SLPasteTypeValues.FormatSource);
            }

            /*******************/
            /* CONTROL UNIT    */
            /*******************/

            // Name
            this.excelFile.SetCellValue(currentLine++, columnReferenceIndex, controlUnit.Name);

            // Auto-Configured
            this.excelFile.SetCellValue(currentLine++, columnReferenceIndex, controlUnit.AutomaticConfiguration != null ? controlUnit.AutomaticConfiguration.CPUReference : string.Empty);

            // Skip Headers
            currentLine += 3;

            /*******************/
            /* IO              */
            /*******************/

            // Local

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalInputCounts["Local"]);
            // Row trace: the name goes on row 4 and the CPU reference on row 5, then three header
            // rows are skipped, so local digital inputs are on row 9. Each pair of calls writes
            // the available and configured counts on the same row, and only the second call
            // advances the row.
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalInputCounts["Local"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalOutputCounts["Local"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalOutputCounts["Local"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogInputCounts["Local"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogInputCounts["Local"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogOutputCounts["Local"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogOutputCounts["Local"]);

            // Expert and communication modules have only a configured count, so their rows leave
            // the available column empty. The local rows end at 14, and one header row is skipped,
            // which puts the remote area count on row 16.
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredExpertModuleCounts["Local"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredCommunicationModuleCounts["Local"]);

            // Skip Headers
            currentLine++;

            // Remote
            int remoteAreaCount = 0;
            // Without an automatic configuration or area list, the count is still written as 0, so
            // the later rows keep their positions.
            if (controlUnit.AutomaticConfiguration != null && controlUnit.AutomaticConfiguration.Areas != null)
            {
                // Only areas whose runtime type implements IRemoteAreaConfiguration are counted.
                remoteAreaCount = controlUnit.AutomaticConfiguration.Areas.Count(a => a is IRemoteAreaConfiguration);
            }

            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, remoteAreaCount);

            // Any exception raised by these keyed lookups ends in DoExport's catch, which returns
            // false and saves nothing.
            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalInputCounts["Remote"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalInputCounts["Remote"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalOutputCounts["Remote"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalOutputCounts["Remote"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogInputCounts["Remote"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogInputCounts["Remote"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogOutputCounts["Remote"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogOutputCounts["Remote"]);

            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredExpertModuleCounts["Remote"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredCommunicationModuleCounts["Remote"]);

            // Skip Headers
            currentLine++;

            // Distributed
            int distributedAreaCount = 0;
            if (controlUnit.AutomaticConfiguration != null && controlUnit.AutomaticConfiguration.Areas != null)
            {
                distributedAreaCount = controlUnit.AutomaticConfiguration.Areas.Count(a => a is IDistributedAreaConfiguration);
            }

            // The distributed area count lands on row 24. This section has no expert or
            // communication rows, so after its four I/O rows (25 to 28) one row is skipped and the
            // bus counts start at row 30.
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, distributedAreaCount);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalInputCounts["Distributed"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalInputCounts["Distributed"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.DigitalOutputCounts["Distributed"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredDigitalOutputCounts["Distributed"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogInputCounts["Distributed"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogInputCounts["Distributed"]);

            this.excelFile.SetCellValue(currentLine, columnAvailableProductIndex, statistics.AnalogOutputCounts["Distributed"]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.ConfiguredAnalogOutputCounts["Distributed"]);

            currentLine++;

            /*******************/
            /* COMMUNICATION   */
            /*******************/

            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.NetworkBusCounts[BusTypeEnum.Ethernet]);
            // The Ethernet, FIP and Modbus counts go to rows 30, 31 and 32, and row 33 is skipped.
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.NetworkBusCounts[BusTypeEnum.FIP]);
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.NetworkBusCounts[BusTypeEnum.Modbus]);

            currentLine++;

            /********************/
            /* MISCELLANEOUS    */
            /********************/
            this.excelFile.SetCellValue(currentLine++, columnConfiguratedProductIndex, statistics.DevicesCount.Values.Sum());
            // The device total on row 34 sums all values of DevicesCount. After one skipped row,
            // the net price lands on row 36.
            currentLine++;

            /*******************/
            /* PRICE HT        */
            /*******************/

            if (this.ArePricesVisible)
            {
                // The unit's price comes from the first top-level item whose Location equals the
                // unit name, and 0 is written when none matches. Unlike the count rows, it goes in
                // the header column.
                IItem item = this.Model.Data.RootItem.Items.FirstOrDefault(i => i.Location == controlUnit.Name);
                this.excelFile.SetCellValue(currentLine, columnReferenceIndex, item != null ? item.TotalNetPrice : 0);
                currentLine++;
            }
        }

        /// <summary>
        /// Does the export.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>Result</returns>
        public override bool DoExport(string filePath)
        {
            // The field is cleared first, so a failed template load cannot leave a workbook from
            // an earlier export in place.
            this.excelFile = null;

            try
            {
                // Each export starts from a freshly opened template, so cells written by an
                // earlier export do not carry over.
                this.excelFile = new SLDocument(this.DefaultExcelTemplateFile);
            }
            catch
            {
                // Any exception while opening the template returns false before anything is
                // written.
                return false;
            }

            try
            {
                // Load project infos
                this._projectInformation = this.Model.GetProjectInformation();
                // This bold, right-aligned style is applied later to the two "TOTAL" label cells.
                SLStyle tableItemStyle;
                tableItemStyle = this.excelFile.CreateStyle();
                tableItemStyle.Font.Bold = true;
                tableItemStyle.Alignment.Horizontal = HorizontalAlignmentValues.Right;

                // Without project information the "Project info" sheet is neither selected nor
                // changed. Each section below is also skipped when its object is null, leaving the
                // template's cells as they are.
                if (this._projectInformation != null)
                {
                    this.excelFile.SelectWorksheet("Project info");

                    if (this._projectInformation.Project != null)
                    {
                        this.excelFile.SetCellValue("B2", this._projectInformation.Project.Name);
                        this.excelFile.SetCellValue("A5", this._projectInformation.Project.Description);
                    }

                    // Customer, document owner and system integrator share one layout in column B:
                    // name, company and organization, then street, town, country, code, email,
                    // telephone and fax. The blocks start at rows 8, 20 and 32.
                    if (this._projectInformation.Customer != null)
                    {
                        this.excelFile.SetCellValue("B8", this._projectInformation.Customer.Name);
                        this.excelFile.SetCellValue("B9", this._projectInformation.Customer.Company);
                        this.excelFile.SetCellValue("B10", this._projectInformation.Customer.Organization);

                        if (this._projectInformation.Customer.Contact != null)
                        {
                            this.excelFile.SetCellValue("B11", this._projectInformation.Customer.Contact.Address.street);
                            this.excelFile.SetCellValue("B12", this._projectInformation.Customer.Contact.Address.Town);
                            this.excelFile.SetCellValue("B13", this._projectInformation.Customer.Contact.Address.country);
                            this.excelFile.SetCellValue("B14", this._projectInformation.Customer.Contact.Address.code);
                            this.excelFile.SetCellValue("B15", this._projectInformation.Customer.Contact.Email);
                            this.excelFile.SetCellValue("B16", this._projectInformation.Customer.Contact.Telephone);
                            this.excelFile.SetCellValue("B17", this._projectInformation.Customer.Contact.Fax);
                        }
                    }

                    if (this._projectInformation.DocumentOwner != null)
                    {
                        this.excelFile.SetCellValue("B20", this._projectInformation.DocumentOwner.Name);
                        this.excelFile.SetCellValue("B21", this._projectInformation.DocumentOwner.Company);
                        this.excelFile.SetCellValue("B22", this._projectInformation.DocumentOwner.Organization);

                        if (this._projectInformation.DocumentOwner.Contact != null)
                        {
                            this.excelFile.SetCellValue("B23", this._projectInformation.DocumentOwner.Contact.Address.street);
                            this.excelFile.SetCellValue("B24", this._projectInformation.DocumentOwner.Contact.Address.Town);
                            this.excelFile.SetCellValue("B25", this._projectInformation.DocumentOwner.Contact.Address.country);
                            this.excelFile.SetCellValue("B26", this._projectInformation.DocumentOwner.Contact.Address.code);
                            this.excelFile.SetCellValue("B27", this._projectInformation.DocumentOwner.Contact.Email);
                            this.excelFile.SetCellValue("B28", this._projectInformation.DocumentOwner.Contact.Telephone);
                            this.excelFile.SetCellValue("B29", this._projectInformation.DocumentOwner.Contact.Fax);
                        }
                    }

                    if (this._projectInformation.SystemIntegrator != null)
                    {
                        this.excelFile.SetCellValue("B32", this._projectInformation.SystemIntegrator.Name);
                        this.excelFile.SetCellValue("B33", this._projectInformation.SystemIntegrator.Company);
                        this.excelFile.SetCellValue("B34", this._projectInformation.SystemIntegrator.Organization);

                        if (this._projectInformation.SystemIntegrator.Contact != null)
                        {
                            this.excelFile.SetCellValue("B35", this._projectInformation.SystemIntegrator.Contact.Address.street);
                            this.excelFile.SetCellValue("B36", this._projectInformation.SystemIntegrator.Contact.Address.Town);
                            this.excelFile.SetCellValue("B37", this._projectInformation.SystemIntegrator.Contact.Address.country);
                            this.excelFile.SetCellValue("B38", this._projectInformation.SystemIntegrator.Contact.Address.code);
                            this.excelFile.SetCellValue("B39", this._projectInformation.SystemIntegrator.Contact.Email);
                            this.excelFile.SetCellValue("B40", this._projectInformation.SystemIntegrator.Contact.Telephone);
                            this.excelFile.SetCellValue("B41", this._projectInformation.SystemIntegrator.Contact.Fax);
                        }
                    }
                }

                // The distinct items are captured before any listing is written and are used only
                // for the reference sheet.
                List<IItem> billItems = this.Model.Data.RootItem.DistinctItems.ToList<IItem>();

                // Export Project Resume
                // Resume Control unit
                this.excelFile.SelectWorksheet("Project summary");

                // Control Units
                // Copy styles directly from the file
                foreach (IControlUnit controlUnit in this.Model.Data.Plant.ControlUnits)
                {
                    // The position comes from IndexOf, so it is the first position of this unit in
                    // the list, and it decides which three columns the unit fills.
                    this.WriteControlUnitInfo(controlUnit, this.Model.Data.Plant.ControlUnits.IndexOf(controlUnit));
                }

                // Total price ht
                int currentLine = 38;
                // These sums are reset before each listing sheet.
                double totalPrice = 0, totalNetPrice = 0;

                // The summary price cells are in column 2: the network net price on row 38,
                // software on row 40 and the root item's total on row 42. Each double increment
                // skips one row, and a missing network or software item leaves its cell empty
                // while the row still advances.
                if (this.ArePricesVisible)
                {
                    // The network and software items are looked up by location among the root's
                    // direct children, and FirstOrDefault takes the first match.
                    IItem network = this.Model.Data.RootItem.Items.FirstOrDefault(i => i.Location == Constants.CONTROL_NETWORK_LOCATION);
                    if (network != null)
                    {
                        this.excelFile.SetCellValue(currentLine, 2, network.TotalNetPrice);
                    }

                    currentLine++;
                    currentLine++;

                    IItem software = this.Model.Data.RootItem.Items.FirstOrDefault(i => i.Location == Constants.SOFTWARE_ITEM_NAME);
                    if (software != null)
                    {
                        this.excelFile.SetCellValue(currentLine, 2, software.TotalNetPrice);
                    }

                    currentLine++;
                    currentLine++;

                    // Sum of Control Unit And Network Price Excluding Additionnal Cost
                    this.excelFile.SetCellValue(currentLine, 2, this.Model.Data.RootItem.TotalNetPrice);
                }

                // Export BOM by Reference
                this.excelFile.SelectWorksheet("BOM by reference");
                // The reference listing starts at row 4 with one row per distinct item, using
                // TotalQuantity rather than the per-location Quantity.
                currentLine = 4;
                totalPrice = 0;
                totalNetPrice = 0;
                foreach (IItem billItem in billItems)
                {
                    this.excelFile.CopyCellStyle(1, 3, 1, 7);
                    this.excelFile.SetCellValue("A" + currentLine, billItem.TotalQuantity);
                    this.excelFile.SetCellValue("B" + currentLine, billItem.Reference);
                    this.excelFile.SetCellValue("C" + currentLine, billItem.Description);
                    if (this.ArePricesVisible)
                    {
                        this.excelFile.SetCellValue("D" + currentLine, billItem.ListPrice);
                        this.excelFile.SetCellValue("E" + currentLine, billItem.TotalPrice);
                        this.excelFile.SetCellValue("F" + currentLine, billItem.TotalNetPrice);
                        totalNetPrice += billItem.TotalNetPrice;
                        totalPrice += billItem.TotalPrice;
                    }

                    currentLine++;
                }

                // The totals row goes directly below the last item. With no items it is row 4,
                // holding zero totals.
                if (this.ArePricesVisible)
                {
                    this.excelFile.SetCellStyle("D" + currentLine, tableItemStyle);
                    this.excelFile.SetCellValue("D" + currentLine, "TOTAL");
                    this.excelFile.SetCellValue("E" + currentLine, totalPrice);
                    this.excelFile.SetCellValue("F" + currentLine, totalNetPrice);
                }

                // Export BOM by area
                this.excelFile.SelectWorksheet("BOM by area");
                currentLine = 4;
                totalPrice = 0;
                totalNetPrice = 0;

                // The root is passed with no parent, so it writes a row with its own location only
                // if it is not a group. The recursion leaves currentLine on the first free row.
                this.ExportItem(this.excelFile, ref currentLine, this.Model.Data.RootItem, ref totalPrice, ref totalNetPrice);

                if (this.ArePricesVisible)
                {
                    // These totals sit two columns further right than on the reference sheet,
                    // because this sheet has Spare and Location columns before the prices.
                    this.excelFile.SetCellStyle("F" + currentLine, tableItemStyle);
                    this.excelFile.SetCellValue("F" + currentLine, "TOTAL");
                    this.excelFile.SetCellValue("G" + currentLine, totalPrice);
                    this.excelFile.SetCellValue("H" + currentLine, totalNetPrice);
                }
            }
            catch
            { 
                // Any exception while filling the sheets returns false before the save step, so no
                // file is written.
                return false;
            }

            try
            {
                // Save The file
                if (System.IO.File.Exists(filePath))
                {
                    // An existing file at the target path is deleted before saving, so if SaveAs
                    // then fails the earlier file is already gone.
                    System.IO.File.Delete(filePath);
                }

                this.excelFile.SaveAs(filePath);
            }
            catch (System.IO.IOException)
            {
                // Only IOException becomes false here; any other exception from Exists, Delete or
                // SaveAs propagates to the caller.
                return false;
            }

            return true;
        }
        #endregion Methods
    }
}
