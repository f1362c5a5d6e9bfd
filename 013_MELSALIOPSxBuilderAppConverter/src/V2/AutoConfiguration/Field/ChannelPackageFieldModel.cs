/*
 * Supplies channel packages to the generic package field: the base class calls CreateNewPackage
 * whenever it needs a fresh package, whether for a default value, a copy or an empty field, and
 * Duplicate clones the field through the inherited CopyTo.
 */
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	/// <summary>
	/// Represents a package field holding a channel package
	/// </summary>
	[XmlType("ChannelPackageField")]
	public class ChannelPackageFieldModel : PackageFieldModel<IChannelPackage>, IChannelPackageField
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ChannelPackageFieldModel(IFieldAssociation association) : base(association)
		{
		}

		/// <summary>
		/// Creates a ChannelPackageFieldModel with empty association
		/// </summary>
		protected ChannelPackageFieldModel()
		{
		}

		#endregion

		protected override IChannelPackage CreateNewPackage(IProduct product)
		{
			// The product may be null, which gives an empty package, and quantity is left for the
			// caller to set.
			return new ChannelPackage { Object = product };
		}

		public override IFieldConfigurationModel Duplicate(IFieldAssociation association = null)
		{
			// The copy is bound to this field's own Association before CopyTo rebuilds its package
			// and quantity.
			var copy = new ChannelPackageFieldModel(this.Association);
			this.CopyTo(copy);

			return copy;
		}
	}
}
