/*
 * One discount row, serialized as XML attributes; Value keeps the raw text and its
 * invariant-culture number, from which DiscountRate is derived.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using System.Xml.Serialization;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	[XmlType("Discount")]
	public class DiscountItemDataModel : IDiscountItemDataModel
	{
		private double _doubleValue;
		private string _strVal;
		[XmlAttribute]
		public string Code
		{
			get;
			set;
		}
		[XmlAttribute]
		public string GroupName
		{
			get;
			set;
		}
		[XmlAttribute]
		public string Value
		{
			get
			{
				return this._strVal;
			}
			set
			{
				this._strVal = value;
				this._doubleValue = value.ConvertStringToDoubleWithInvariantCulture();
			}
		}
		public double DiscountRate
		{
			get
			{
				// Example: Value "850" gives (1000 - 850) / 10 = 15, and "1000" gives 0.
				return (1000.0 - this._doubleValue) / 10.0;
			}
		}
	}
}
