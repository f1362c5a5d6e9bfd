using System.Globalization;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.BaseClasses;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Discount
{
    /// <summary>
    /// Root of the discount XML. Each Discount element becomes one entry of Discounts.
    /// </summary>
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [XmlTypeAttribute(AnonymousType = true)]
    public class DiscountList : DataModelBase
    {
        private string _FileOriginalPath;
        private Discount[] discountsField;

        /// <summary>
        /// Gets or sets the original excel file online. This is used after the
        /// generation of the XML in order to save it with the local copy.
        /// </summary>
        /// <value>
        /// The original XLS.
        /// </value>
        public string FileOriginalPath
        {
            get
            {
                return this._FileOriginalPath;
            }
            set
            {
                this._FileOriginalPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of discounts
        /// </summary>
        /// <value>
        /// The discounts.
        /// </value>
        [XmlElementAttribute("Discount")]
        public Discount[] Discounts
        {
            get
            {
                return this.discountsField;
            }
            set
            {
                this.discountsField = value;
            }
        }
    }

    /// <summary>
    /// Discounts for products. Filled up by the XML producted by the Excel file given by KAM.
    /// Interpreted in global price management object.
    /// </summary>
    [System.Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class Discount
    {
        #region Private Fields

        private string _strVal;
        private string _code;
        private double _doubleValue = 1000;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the code the Part Number.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        [XmlAttribute()]
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// Gets or sets value. This string is converted. If the conversion
        /// Do not succeed, the discount is considered at 0%
        /// </summary>
        /// <value>
        /// Value.
        /// </value>
        [XmlAttribute()]
        public string Value
        {
            get
            {
                return this._strVal;
            }
            set
            {
                this._strVal = value;
                double parsedValue;
                // Parsing uses the invariant culture, so "850.5" is read the same on any machine
                // locale. Text that does not parse gives 1000, which makes DiscountRate 0.
                this._doubleValue = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsedValue) ? parsedValue : 1000d;
            }
        }

        /// <summary>
        /// Gets the value of the discount in % (the value of the Discount
        /// Is stored as (100-RealDiscountPer100) * 10).
        /// </summary>
        /// <value>
        /// The discount rate.
        /// </value>
        public double DiscountRate
        {
            // The stored value is (100 - percent) * 10. For example, 850 gives (1000 - 850) / 10 =
            // 15 %, and 1000 gives 0 %. Values above 1000 give a negative rate.
            get { return (1000 - _doubleValue) / 10d; }
        }

        #endregion Public Properties
    }
}
