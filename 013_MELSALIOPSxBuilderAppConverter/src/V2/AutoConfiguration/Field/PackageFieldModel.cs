using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog.Implementation;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	/// <summary>
	/// Model holding a package
	/// </summary>
	[XmlType]
	public abstract class PackageFieldModel<TPackage> : FieldValue<TPackage>, IPackageField<TPackage> where TPackage : IProductPackage
	{
		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public PackageFieldModel(IFieldAssociation association)
			: base(association)
		{
		}

		/// <summary>
		/// Creates a PackageModel with empty association
		/// </summary>
		protected PackageFieldModel()
		{
			// A parameterless construction always starts with an empty package, so Value is never
			// null when the Reference or Quantity attributes are deserialized.
			this.Value = CreateNewPackage(null);
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// The name of the catalog from which the object is found
		/// </summary>
		protected virtual string CatalogName { get { return "PACCatalog"; } }

		/// <summary>
		/// Creates a package of TObject from a product
		/// </summary>
		/// <param name="product">The product to encapsulate</param>
		/// <returns>The package encapsulating the product</returns>
		protected abstract TPackage CreateNewPackage(IProduct product);

		#endregion

		#region IFilteredFielWithValue<ITPackage> Members

		/// <summary>
		/// Returns if the current value is the default value
		/// </summary>
		public override bool IsDefault
		{
			// A quantity of zero counts as default, whatever product the package holds.
			get { return this.Value.Quantity == 0; }
		}

		/// <summary>
		/// Gets the TPackage value of the field
		/// </summary>
		protected override TPackage GetDefaultValue()
		{
			if (IsDefaultValueComputed)
				return DefaultValue;

			TPackage package;
			// The fallback reference is always looked up in PACCatalog, even if CatalogName is
			// overridden.
			if (!String.IsNullOrWhiteSpace(FallbackValue))
			{
				package = CreateNewPackage(CatalogManager.Instance.GetCatalog<PACCatalog>().GetProductFromReference<IProduct>(FallbackValue));
			}
			else
				package = CreateNewPackage(null);

			// The computed package is not stored in DefaultValue here, so later calls return
			// whatever DefaultValue already holds.
			IsDefaultValueComputed = true;
			return package;
		}

		#endregion

		#region IPackageField
		/// <summary>
		/// Gets or sets the value of reference field
		/// </summary>
		[XmlAttribute]
		public string Reference
		{
			get
			{
				return this.Value.Reference;
			}

			set
			{
				ICatalog catalog = CatalogManager.Instance.GetCatalog(CatalogName);
				IProduct product = catalog.GetProductFromReference<IProduct>(value);
				
				// An unknown reference is logged, and the null product is still assigned to the
				// package.
				if(product == null)
					ApplicationContext.Logger.Error("Can't deserialize field '{0}'; invalid reference '{1}'", Name, value);
				
				// The change is made through a local, so the package instance itself is modified
				// and Value is not reassigned.
				var package = this.Value;
				package.Object = product;
			}
		}

		/// <summary>
		/// Gets or sets the quantity of reference field
		/// </summary>
		[DefaultValue(0)]
		[XmlAttribute]
		public int Quantity
		{
			get
			{
				return this.Value.Quantity;
			}

			set
			{
				var package = this.Value;
				package.Quantity = value;
			}
		}

		#endregion
		public override void CopyTo(IFieldValue<TPackage> target)
		{
			base.CopyTo(target);

			// The target gets a new package around the same product object; the quantity is copied
			// separately.
			target.Value = this.CreateNewPackage(this.Value != null && this.Value.Object != null ? this.Value.Object : null);
			var targetPackage = target.Value;
			targetPackage.Quantity = this.Quantity;
		}
		public bool Equals(IFieldValue<TPackage> other)
		{
			if (other != null && this.Value != null && other.Value != null && this.Value.Equals(other.Value) && this.Value.Object == other.Value.Object && this.Value.Quantity == other.Value.Quantity)
				return true;

			// When the value comparison fails, the result falls back to reference equality.
			return other == this;
		}
	}
}
