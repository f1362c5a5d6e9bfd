/*
 * One price-list row, serialized as XML attributes; setting ListPrice stores the text together
 * with its invariant-culture number.
 */
using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Utilities;
using System.Xml.Serialization;
namespace MELSALIO.Common.ProductCatalog.PriceManagement
{
	[XmlType("Price")]
	public class PriceItemDataModel : IPriceItemDataModel
	{
		private double _price;
		private string _strPrice;
		[XmlAttribute]
		public string Ref
		{
			get;
			set;
		}
		[XmlAttribute]
		public string Designation
		{
			get;
			set;
		}
		[XmlAttribute]
		public string LongDescription
		{
			get;
			set;
		}
		/// <summary>
		/// Has no setter, so XmlSerializer skips it; it changes only through ListPrice, so "12.50"
		/// reads back as 12.5.
		/// </summary>
		public double LocalizedListPrice
		{
			get
			{
				return this._price;
			}
		}
		[XmlAttribute]
		public string ListPrice
		{
			get
			{
				return this._strPrice;
			}
			set
			{
				this._strPrice = value;
				this._price = value.ConvertStringToDoubleWithInvariantCulture();
			}
		}
		[XmlAttribute]
		public string Code
		{
			get;
			set;
		}
	}
}
