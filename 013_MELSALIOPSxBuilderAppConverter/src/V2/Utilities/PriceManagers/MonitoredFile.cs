/*
 * Tracks one spreadsheet path and its file type, creates an empty list model that matches the
 * type, and carries a synchronization flag that starts as true.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Discount;
using MELSALIO.PSxBuilder.AppConverter.V2.Price;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.PriceManagers
{
    public class MonitoredFile
    {
        private string _filePath;
        private FILE_TYPE _type;
        private object _model;

        public MonitoredFile(string excelFile, FILE_TYPE type)
        {
            _filePath = excelFile;
            IsSynchronized = true;
            _type = type;
            switch (type)
            {
                // The default label shares this case, so any type other than DISCOUNT_FILE gets a
                // PriceListModel.
                case FILE_TYPE.PRICE_FILE:
                default:
                    {
                        _model = new PriceListModel();
                        break;
                    }
                case FILE_TYPE.DISCOUNT_FILE:
                    {
                        _model = new DiscountListModel();
                        break;
                    }
            }
        }

        public string ExcelFile
        {
            get { return _filePath; }
        }

        /// <summary>
        /// Set to true by the constructor; callers clear and restore it from outside.
        /// </summary>
        public bool IsSynchronized { get; set; }
    }
}
