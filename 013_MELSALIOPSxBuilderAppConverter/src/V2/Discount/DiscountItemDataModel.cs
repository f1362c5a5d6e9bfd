/*
 * Holds one discount entry read from XML attributes and derives a rate from its numeric value.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Discount
{
    #region Using Directives

    using System.Xml.Serialization;
    using V2.Interface.Model;
    using V2.Utilities.Helper;

    #endregion


    [XmlTypeAttribute(TypeName = "Discount")]
    public class DiscountItemDataModel : IDiscountItemDataModel
    {
        #region Members

        private string _strVal;

        #endregion


        #region Properties

        [XmlAttribute]
        public string Code { get; set; }

        [XmlAttribute]
        public string GroupName { get; set; }

        [XmlAttribute]
        public string Value
        {
            get { return _strVal; }
            // Also caches the numeric value from CultureHelper, which DiscountRate uses.
            set
            {
                _strVal = value;
                _doubleValue = CultureHelper.ConvertStringToDoubleWithInvariantCulture(value);
            }
        }

        /// <summary>
        /// Example: a value parsed as 850 gives (1000 - 850) / 10 = 15, and before Value is set the
        /// rate is 100. It is getter-only, so the serializer skips it.
        /// </summary>
        public double DiscountRate { get { return ((1000 - _doubleValue) / 10); } }

        private double _doubleValue = 0;

        #endregion
    }
}
