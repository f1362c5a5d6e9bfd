/*
 * Holds the discount entries loaded from a Discount XML root. It exposes them through an
 * interface-typed property and, for XmlSerializer, through an array of concrete items.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Discount
{  
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using V2.Interface.Model;
    using V2.Interface.Catalog;
    using V2.Utilities.BaseClasses.Model;

    #endregion

    [XmlRootAttribute("Discount")]
    public class DiscountListDataModel : DataModelBase, IDiscountListDataModel
    {
        #region Members

        private List<IDiscountItemDataModel> _discounts = new List<IDiscountItemDataModel>();

        #endregion


        #region Properties

        /// <summary>
        /// It has no XmlIgnore, so it is serialized as an element too.
        /// </summary>
        public string FileOriginalPath { get; set; }

        /// <summary>
        /// Each entry must be a DiscountItemDataModel or the cast throws; a null array on load
        /// leaves the current list unchanged.
        /// </summary>
        [XmlElement("Discount")]
        public DiscountItemDataModel[] SerializedDiscounts
        {
            get { return Discounts.Cast<DiscountItemDataModel>().ToArray(); }
            set
            {
                if(value != null) _discounts = new List<IDiscountItemDataModel>(value.Cast<DiscountItemDataModel>());
            }
        }

        [XmlIgnore]
        public IEnumerable<IDiscountItemDataModel> Discounts
        {
            // Returns the internal list itself; the setter copies its input and ignores null.
            get { return _discounts; }
            set
            {
                if (value != null) _discounts = new List<IDiscountItemDataModel>(value);
            }
        }

        #endregion
    }
}
