/*
 * Base for exporters that write the Model's bill of material to a file through DoExport.
 * Subclasses can check ArePricesVisible, which asks the delegate given to the constructor.
 */
using DocumentFormat.OpenXml.Packaging;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    public abstract class BOMExporterBase
    {
        private ExportDelegate _arePricesVisibleDelegate;

        public abstract bool DoExport(string filePath);

        public BOMExporterBase(ExportDelegate arePricesVisibleDelegate)
        {
            _arePricesVisibleDelegate = arePricesVisibleDelegate;
        }

        public bool ArePricesVisible
        {
            get
            {
                // A null delegate counts as prices hidden. Otherwise the delegate is called again
                // on every read.
                return (_arePricesVisibleDelegate != null && _arePricesVisibleDelegate());
            }
        }

        public BOMModel Model
        {
            get; set;
        }
    }
}
