/*
 * Reads one workbook into a GenericCatalog. The first worksheet must be named Description; its
 * rows are loaded first as Property objects that describe columns. Every later worksheet is then
 * loaded as rows of the class named by the sheet. LoadObjectList turns a header row and the data
 * rows below it into dictionaries and hands them to ObjectFactory. It also attaches usage flags
 * for headers that match a loaded Property. Because the descriptors come from Description before
 * the other sheets are read, these flags only apply on the object sheets.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

using MELSALIO.Common.Utilities;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ExcelLibray;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Core;

namespace MELSALIO.PSxBuilder.ProductCatalog.Catalog.Loader
{
    [CatalogLoader("xls", "xlsx")]
    public class ExcelCatalogLoader : CatalogFileLoader
    {
        #region Attributes

        /// <summary>
        /// In a header, a trailing '_' marks a displayed column and a trailing '*' marks a criteria
        /// column.
        /// </summary>
        public const string CRITERIA_COLUMN_SUFFIX = "*";
        public const string DISPLAY_COLUMN_SUFFIX = "_";
        public const string VISIBLE_TAB_SUFFIX = "_";

        public const string DESCRIPTION_SHEET_NAME = "Description";
        public static readonly string PROPERTY_DESCRIPTOR_CLASS_NAME = typeof(Property).Name;

        public const string PROPERTY_LIST_START_REFERENCE = "A1";
        public const string OBJECT_SHEET_START_REFERENCE = "A1";

        /// <summary>
        /// Null while the Description sheet itself is read, so its headers get no usages; it is set
        /// before the object sheets are read.
        /// </summary>
        List<Property> _propertyDescriptors;

        #endregion

        #region Private Impl.

        /// <summary>
        /// Headers are read rightwards from the start cell. Whitespace is stripped, then a trailing
        /// '_' is removed, and after that a trailing '*'. For example, "Price *_" becomes "Price"
        /// with both flags, while "Price_*" only loses the '*' and stays "Price_" as a criteria
        /// column.
        /// </summary>
        public List<IDynamicPropertyList> LoadObjectList(ICatalog catalog, SLDocument document, string expectedClassName, string startReference)
        {
            int rowStart, columnStart;
            SLHelper.GetCellLocation(startReference, out rowStart, out columnStart);

            // Load headers : at first at the row / column start 1
            List<string> headers = SLHelper.GetRowValues(document, rowStart, columnStart);

            List<string> cleanHeaders = new List<string>();
            List<IPropertyUsage> propertyUsages = new List<IPropertyUsage>();

            foreach (var header in headers)
            {
                bool isCriteria = false;
                bool isDisplayed = false;

                string cleanHeader = Regex.Replace(header, @"\s+", string.Empty); // Remove white space for default header comparison

                if (cleanHeader.EndsWith(DISPLAY_COLUMN_SUFFIX))
                {
                    cleanHeader = cleanHeader.Substring(0, cleanHeader.Length - 1);
                    isDisplayed = true;
                }
                if (cleanHeader.EndsWith(CRITERIA_COLUMN_SUFFIX))
                {
                    cleanHeader = cleanHeader.Substring(0, cleanHeader.Length - 1);
                    isCriteria = true;
                }

                cleanHeaders.Add(cleanHeader);

                if (_propertyDescriptors != null)
                {
                    Property property = _propertyDescriptors.FirstOrDefault(item => item.Name == cleanHeader);
                    if (property != null)
                    {
                        IPropertyUsage usage = new PropertyUsage(property);
                        usage.IsCriteria = isCriteria;
                        usage.IsDisplayed = isDisplayed;

                        propertyUsages.Add(usage);
                    }
                }
            }

            ///////////////// Loop from row by row load //////////////
            rowStart++; // Next to header is property list value
            List<IDynamicPropertyList> dynamicList = new List<IDynamicPropertyList>();

            // Rows are read until the sheet's last row or the first row that reads as empty,
            // whichever comes first.
            int rowStop = document.GetWorksheetStatistics().NumberOfRows;
            for (; rowStart <= rowStop; rowStart++)
            {
                List<string> values = SLHelper.GetRowValues(document, rowStart, columnStart, headers.Count, false); // False : stop on empty reading cell
                if (values.Count == 0) { break; }

                // A row with more values than headers can't be mapped, so it is skipped with a
                // warning.
                if (values.Count > headers.Count)
                {
                    ApplicationContext.Logger.Warning("Wrong number of value(s) for object at row {0} in worksheet \"{1}\" - The row will be ignored.", rowStart, document.GetCurrentWorksheetName());
                    continue;
                }

                // Values map to cleaned headers by position, so a shorter row only fills its
                // leading columns. Two headers that clean to the same name make Add throw.
                Dictionary<string, string> properties = new Dictionary<string, string>();
                for (int i = 0; i < values.Count; i++)
                {
                    properties.Add(cleanHeaders[i], values[i]);
                }

                // Only ObjectBuildingException is absorbed for each row; any other exception ends
                // the load.
                try
                {
                    IDynamicPropertyList dynamicProperty = ObjectFactory.Instance.Build(catalog, expectedClassName, properties, propertyUsages);
                    dynamicList.Add(dynamicProperty);
                }
                catch (ObjectBuildingException ex)
                {
                    ApplicationContext.Logger.Warning("{0} - At row {1} in worksheet {2}, the row will be ignored.", ex.Message, rowStart, document.GetCurrentWorksheetName());
                    continue;
                }
            }

            return dynamicList;
        }

        #endregion

        #region Base overrides

        /// <summary>
        /// Returns false without setting Catalog when the first sheet isn't Description. Exceptions
        /// from opening the file propagate.
        /// </summary>
        public override bool Load()
        {
            SLDocument document = new SLDocument(FilePath);

           List<string> worksheetNames = document.GetSheetNames();
            if (worksheetNames.Count == 0 || !worksheetNames[0].Equals(DESCRIPTION_SHEET_NAME))
            {
                ApplicationContext.Logger.Error("No descrition worksheet");
                return false;
            }

            document.SelectWorksheet(DESCRIPTION_SHEET_NAME); // Description is supposed always the first
            // The catalog is named after the file name without extension, e.g. Io_Selection.xlsx
            // gives Io_Selection.
            this.Catalog = new GenericCatalog {Name = System.IO.Path.GetFileNameWithoutExtension(FilePath)};

            // Load property descriptors and save it to feed more easily instance with good propertyUsage
            List<IDynamicPropertyList> propertyDescriptors = LoadObjectList(this.Catalog, document, PROPERTY_DESCRIPTOR_CLASS_NAME, PROPERTY_LIST_START_REFERENCE);
            // Cast throws InvalidCastException if ObjectFactory built anything other than Property
            // objects for the Description rows.
            _propertyDescriptors = propertyDescriptors.Cast<Property>().ToList();

            // Skip description sheet : start at index 1
            foreach (string worksheetName in worksheetNames.Skip(1))
            {
                document.SelectWorksheet(worksheetName);

                string objectClassName = worksheetName;
                // A sheet named, for example, Module_ loads rows of class Module and lists Module
                // as a visible table.
                if (worksheetName.EndsWith("_"))
                {
                    objectClassName = worksheetName.Remove(worksheetName.Length - VISIBLE_TAB_SUFFIX.Length);
                    this.Catalog.VisibleTableList.Add(objectClassName);
                }

                List<IDynamicPropertyList> items = LoadObjectList(this.Catalog, document, objectClassName, OBJECT_SHEET_START_REFERENCE);
                // Rows from every sheet go into the same catalog, in sheet order.
                Catalog.AddObjectList(items);
            }

            return true;
        }

        #endregion
    }
}
