/*
 * Stores a field whose value is a product package, made of a product and a quantity. For XML the
 * package is flattened into two attributes: Reference is resolved in the catalog named by
 * CatalogName, and Quantity is written into the existing package. Subclasses supply
 * CreateNewPackage, which is used for the initial value, for defaults and for copies.
 */
using System;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using System.Xml.Serialization;
using System.ComponentModel;
using MELSALIO.PSxBuilder.ProductCatalog.PlantConfiguration;

namespace MELSALIO.PSxBuilder.ProductCatalog.Field
{
    [XmlType()]
    public abstract class PackageFieldModel<TPackage> :
        FieldValue<TPackage>, IPackageField<TPackage> where TPackage : IProductPackage
    {

        public PackageFieldModel(IFieldAssociation association)
            : base(association)
        {
        }

        protected PackageFieldModel():base()
        {
            // The Reference and Quantity setters write into Value, so a package with no product is
            // created here before they can run.
            this.Value = this.CreateNewPackage(null);
        }

        protected abstract TPackage CreateNewPackage(IProduct product);

        protected virtual string CatalogName
        {
            get { return "PACCatalog"; }
        }

        public override bool IsDefault
        {
                // A package counts as default when its quantity is 0, whatever product it holds.
                get { return  Value.Quantity == 0; }
        }

        protected override TPackage GetDefaultValue()
        {
            if (IsDefaultValueComputed)
            {
                return DefaultValue;
            }

            TPackage defaultValue;
            if (!string.IsNullOrWhiteSpace(FallbackValue))
            {
                // A FallbackValue is resolved as a product reference in the PACCatalog, not in the
                // catalog named by CatalogName.
                var pacCatalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
                defaultValue = CreateNewPackage(pacCatalog.GetProductFromReference<IProduct>(FallbackValue));
            }
            else
            {
                defaultValue = CreateNewPackage(null);
            }
            IsDefaultValueComputed = true;

            return defaultValue;
        }
        
        [XmlAttribute]
        public string Reference
        {
            get
            {
                return Value.Reference;
            }
            set
            {
                ICatalog catalog = CatalogManager.Instance.GetCatalog(CatalogName);
                IProduct product = catalog.GetProductFromReference<IProduct>(value);
                // An unknown reference is logged, and the package's product is then set to null
                // anyway.
                if (product == null)
                {
                    ApplicationContext.Logger.Error("Can't deserialize field '{0}'; invalid reference '{1}'", Name, value);
                }
                Value.Object = product;
            }
        }

        [DefaultValue(0)]
        [XmlAttribute]
        public int Quantity
        {
            get
            {
                return Value.Quantity;
            }
            set
            {
                Value.Quantity = value;
            }
        }
        
        public override void CopyTo(IFieldValue<TPackage> target)
        {
            base.CopyTo(target);
            // The target receives a package from CreateNewPackage that holds this package's
            // product, or null when there is none, and then this quantity.
            target.Value = CreateNewPackage(Value != null && Value.Object != null ?  Value.Object : null);

            target.Value.Quantity = Quantity;
        }
    }
}
