/*
 * Reads a catalog from an Excel workbook whose first sheet is named Description. Load builds a
 * GenericCatalog named after the file, reads the Description rows as Property descriptors, then
 * reads every later sheet as objects of the class named by that sheet. LoadObjectList does the
 * per-sheet work: the header row gives property names plus display or criteria flags, and each
 * later row becomes a name-to-value dictionary passed to ObjectFactory. The descriptors kept in
 * _propertyDescriptors are reused for all later sheets, so the Description sheet must be read
 * first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Factory;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File;
using ProgressChangedEventArgs = System.ComponentModel.ProgressChangedEventArgs;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Loader.Excel
{
    [CatalogLoader("xls", CatalogLoader.DEFAULT_EXTENSION)]
    public class ExcelCatalogLoader : CatalogFileLoader
    {
        #region Constats

        public static readonly string PROPERTY_DESCRIPTOR_CLASS_NAME = typeof(Property).Name;

        public const string CRITERIA_COLUMN_SUFFIX = "*";
        public const string DISPLAY_COLUMN_SUFFIX = "_";
        public const string VISIBLE_TAB_SUFFIX = "_";
        public const string DESCRIPTION_SHEET_NAME = "Description";
        public const string PROPERTY_LIST_START_REFERENCE = "A1";
        public const string OBJECT_SHEET_START_REFERENCE = "A1";

        #endregion

        #region Data members

        /// <summary>
        /// Null while the Description sheet itself is read, so that pass builds no property usages;
        /// it is set once the descriptors are loaded.
        /// </summary>
        private List<Property> _propertyDescriptors = null;

        #endregion

        #region Methods

        public List<IDynamicPropertyList> LoadObjectList(ICatalog catalog, SLDocument document, String expectedClassName, String startReference)
        {
            int row, column;
            SLHelper.GetCellLocation(startReference, out row, out column);

            // Load headers
            var headerFields = SLHelper.GetRowValues(document, row, column, -1, true);

            var propertyNames = new List<String>();
            var propertyUsages = new List<IPropertyUsage>();

            // Header markers are stripped display suffix first, then criteria: "Price*_" gives
            // Price with both flags, while "Price_*" gives "Price_" as a criteria-only column.
            foreach (String item in headerFields)
            {
                Boolean isCriteria = false, isDisplayed = false;

                // Removing all white-space wherever it appears in the string 
                String cleanHeader = Regex.Replace(item, @"\s+", String.Empty);

                // Display column
                if (cleanHeader.EndsWith(DISPLAY_COLUMN_SUFFIX))
                {
                    cleanHeader = cleanHeader.Substring(0, cleanHeader.Length - 1);
                    isDisplayed = true;
                }

                // Filter column
                if (cleanHeader.EndsWith(CRITERIA_COLUMN_SUFFIX))
                {
                    cleanHeader = cleanHeader.Substring(0, cleanHeader.Length - 1);
                    isCriteria = true;
                }

                // The name is added before the descriptor lookup, so propertyNames stays aligned
                // with the columns even when a header has no matching descriptor.
                propertyNames.Add(cleanHeader);

                // Get property
                if(_propertyDescriptors != null)
                {
                    Property property = _propertyDescriptors.FirstOrDefault(descriptor => descriptor.Name == cleanHeader);
                    if(property == null)
                    {
                        // A header without a descriptor still carries values but gets no usage
                        // entry.
                        continue;
                    }
                    PropertyUsage propertyUsage = new PropertyUsage(property)
                    {
                        IsCriteria = isCriteria,
                        IsDisplayed = isDisplayed
                    };
                    propertyUsages.Add(propertyUsage);
                }
            }

            // Increment row number to process the values of the first line
            row++;

            var objectInstances = new List<IDynamicPropertyList>();
            // Reads until the sheet's last row, but stops at the first row that yields no values,
            // so rows after a blank line are not read.
            for (int rowCount = document.GetWorksheetStatistics().NumberOfRows; row <= rowCount; row++)
            {
                // Prevent empty lines
                var propertyValues = SLHelper.GetRowValues(document, row, column, propertyNames.Count, false);
                if (propertyValues.Count == 0)
                    break;

                // Prevent to much value
                if (propertyValues.Count > propertyNames.Count)
                {
                    ApplicationContext.Logger.Warning(
                        "Wrong number of value(s) for object at row {0} in worksheet \"{1}\" - The row will be ignored.", 
                        row, document.GetCurrentWorksheetName());
                    continue;
                }

                // Get objects values
                var properties = new Dictionary<String, String>();
                // A row with fewer values than headers leaves the trailing properties out of the
                // dictionary; two headers that clean to the same name make Add throw.
                for (int index = 0; index < propertyValues.Count; index++)
                    properties.Add(propertyNames[index], propertyValues[index]);

                // Get object instance
                try
                {
                    // Get instance
                    IDynamicPropertyList objectInstance = ObjectFactory.Instance.Build(catalog, expectedClassName, properties, propertyUsages);

                    // Store in list
                    objectInstances.Add(objectInstance);
                }
                catch (ObjectBuildingException exception)
                {
                    // Only ObjectBuildingException is caught here; the row is logged and skipped,
                    // and other exceptions propagate out of the load.
                    ApplicationContext.Logger.Warning(
                        "{0} - At row {1} in worksheet {2}, the row will be ignored.",
                        exception.Message, row, document.GetCurrentWorksheetName());
                    continue;
                }
            }
            return objectInstances;
        }

        public override bool Load()
        {
            var document = new SLDocument(FilePath);

            // Check if File is a valid
            List<String> worksheetNames = document.GetSheetNames();
            // The Description sheet must be the first sheet, and its name must match exactly, case
            // included.
            if (worksheetNames.Count == 0 || !worksheetNames[0].Equals(DESCRIPTION_SHEET_NAME))
            {
                ApplicationContext.Logger.Error("No descrition worksheet");
                return false;
            }
            
            // Select description worksheet
            document.SelectWorksheet(DESCRIPTION_SHEET_NAME);

            // Load Catalog file name (without extesnion)
            Catalog = new MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation.GenericCatalog { Name = Path.GetFileNameWithoutExtension(FilePath) };

            // Load property descriptor
            var objects = LoadObjectList(Catalog, document, PROPERTY_DESCRIPTOR_CLASS_NAME, PROPERTY_LIST_START_REFERENCE);
            // Cast throws if the factory returned anything other than Property for the Description
            // rows.
            _propertyDescriptors = Enumerable.Cast<Property>(objects).ToList();

            // Process all worksheets
            foreach (var worksheetName in worksheetNames.Skip(1))
            {
                document.SelectWorksheet(worksheetName);

                // A suffixed worksheet is a visible table
                String className = worksheetName;
                // For example, a sheet "Tools_" loads objects of class Tools and records Tools as
                // a visible table.
                if (worksheetName.EndsWith(VISIBLE_TAB_SUFFIX))
                {
                    className = worksheetName.Remove(worksheetName.Length - VISIBLE_TAB_SUFFIX.Length);
                    Catalog.VisibleTableList.Add(className);
                }

                // Load values
                List<IDynamicPropertyList> objectInstances = LoadObjectList(Catalog, document, className, OBJECT_SHEET_START_REFERENCE);

                // Add content to catalog
                Catalog.AddObjectList(objectInstances);
            }
            // Returns true even when rows were skipped; row problems only reach the log.
            return true;
        }
        #endregion
    }
}
