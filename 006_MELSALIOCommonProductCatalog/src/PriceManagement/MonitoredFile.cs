using MELSALIO.Common.Interface.Model;
using System;

namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
    /// <summary>
    /// Class that store path to a monitored price or discount file.
    /// Be careful that this path could mean nothing because the file is not monitored anymore.
    /// </summary>
    public class MonitoredFile
    {
        /// <summary>
        /// Stored as given and never checked, so it may point to a file that no longer exists once
        /// monitoring stops.
        /// </summary>
        private String _filePath;
        /// <summary>
        /// Check if the file is monitored or not.
        /// Check documentation to know the behavior
        /// </summary>
        public bool IsSynchronized { get; set; }
        private FILE_TYPE _type;
        private IModel _model;
        /// <summary>
        /// Create an monitored file object.
        /// </summary>
        /// <param name="excelFile">Excel file to map. Use absolute path.</param>
        /// <param name="type">Type of the file (Price or Discount)</param>
        public MonitoredFile(string excelFile, FILE_TYPE type)
        {
            _filePath = excelFile;
            // Every new instance starts as synchronized; only outside code can clear the flag.
            this.IsSynchronized = true;
            _type = type;
            switch(type)
            {
                // Any type other than DISCOUNT_FILE, including unknown values, falls through to a
                // price list model.
                case FILE_TYPE.PRICE_FILE:
                default:
                    _model = new PriceListModel();
                    break;
                case FILE_TYPE.DISCOUNT_FILE:
                    _model = new DiscountListModel();
                    break;
            }
        }
        /// <summary>
        /// Path of the path monitored
        /// </summary>
        public String ExcelFile { get { return _filePath; } }
    }
}
