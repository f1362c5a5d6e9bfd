/*
 * Maps one legacy item element for XmlSerializer. Each public property binds to an attribute of
 * the same name, so files in the old layout load without custom parsing.
 */
using System.Xml.Serialization;
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Product;
using MELSALIO.Common.Utilities;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.Models
{
    /// <summary>
    ///     This class helps and use the <see cref="System.Xml.Serialization.XmlSerializer"/> to read old style BOM xml files seemlessly
    /// </summary>
    [XmlRoot("item")]
    public class BOMItemDataModelV1
    {
        [XmlAttribute]
        public string Ref { get; set; }

        [XmlAttribute]
        public string MaterialType { get; set; }

        [XmlAttribute]
        public string Description { get; set; }

        [XmlAttribute]
        public string Location { get; set; }

        /// <summary>
        /// A missing numeric attribute leaves its property at the default, zero here and for Spare.
        /// </summary>
        [XmlAttribute]
        public int Quantity { get; set; }

        [XmlAttribute]
        public int Spare { get; set; }

        [XmlAttribute]
        public double UnitPrice { get; set; }

        /// <summary>
        /// TotalPrice and DiscountPrice are kept as stored, and nothing here recomputes them from
        /// UnitPrice and Quantity.
        /// </summary>
        [XmlAttribute]
        public double TotalPrice { get; set; }

        [XmlAttribute]
        public double DiscountPrice { get; set; }
    }
}
