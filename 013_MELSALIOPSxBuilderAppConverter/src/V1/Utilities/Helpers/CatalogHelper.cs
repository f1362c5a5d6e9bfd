/*
 * Looks up products by reference in a catalog manager and, for the V1 variant, converts the result
 * into the V1 product model. GetProductFromReference fetches an IDynamicPropertyList-based
 * product, then ConvertNewObjectFormatToOldObjectFormat chooses a V1 class from the requested
 * interface and copies every property across. GetNewProductFromReference follows the same lookup
 * flow but returns the catalog object unconverted. The constants are shared name keys;
 * PROPERTY_RUGGEDIZED_REFERENCE drives the fallback lookup.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Catalog;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Linq;


namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers
{
    public static class CatalogHelper
    {
        public const string PAC_CATALOG = "PACCatalog";
        public const string GATEWAY = "Gateway";

        public const string CATEGORY_KEY_AREA_NAME = "AreaName";
        public const string FIELD_KEY_AREA_NAME = "AreaName";
        public const string FIELD_KEY_RUGGEDIZED = "IsRuggedized";

        // Accessory
        public const string ACCESSORY = "Accessory";
        public const string ADDITIONAL_REFERENCE = "Additional reference";

        // Module
        public const string MODULE = "Module";

        // Rack/Drop
        public const string RACK_DROP = "Rack/Drop";

        /// <summary>
        /// Field name searched by reference value when the direct lookup finds nothing and
        /// tryRugeddized is set.
        /// </summary>
        public const string PROPERTY_RUGGEDIZED_REFERENCE = "RuggedizedReference";

        #region new code

        /// <summary>
        /// Determines if a type is a subinterface of another type.
        /// </summary>
        /// <typeparam name="TCheckedInterface">The type where the interface will be searched.</typeparam>
        /// <param name="checkedSubInterface">The type searched.</param>
        /// <returns>True if the interface found.</returns>
        static bool IsSubInterfaceOf<TCheckedInterface>(Type checkedSubInterface)
        {
            // True when the type is the target itself, or when any interface it reports, checked
            // recursively, is the target.
            return checkedSubInterface == typeof(TCheckedInterface) ||
                   checkedSubInterface.GetInterfaces().Any(IsSubInterfaceOf<TCheckedInterface>);
        }

        static bool IsInterfaceOf<TCheckedType, TCheckedInterface>(bool checkOnlyDirectInterfaces = true)
        {
            // With the default true, only exact equality against the type and each entry of
            // GetInterfaces counts. With false, the recursive IsSubInterfaceOf test is used
            // instead.
            return checkOnlyDirectInterfaces
                       ? typeof(TCheckedType) == typeof(TCheckedInterface) || typeof(TCheckedType).GetInterfaces().Any(i => i == typeof(TCheckedInterface))
                       : typeof(TCheckedType) == typeof(TCheckedInterface) || typeof(TCheckedType).GetInterfaces().Any(IsSubInterfaceOf<TCheckedInterface>);
        }

        /// <summary>
        /// Chooses a concrete V1 class by testing TProductType against the interfaces in the order
        /// listed; the first match wins. The more specific checks, such as IMXXModule before
        /// IModule and ICable before IAccessory, come ahead of the broader ones, and IProduct comes
        /// last. Reordering them changes which class gets created.
        /// </summary>
        private static TProductType ConvertNewObjectFormatToOldObjectFormat<TProductType>(IDynamicPropertyList objectToConvert) where TProductType : V1.Interface.Product.IProduct
        {
            // A missing source product becomes default, which is null for these interface types.
            if (objectToConvert == null)
                return default(TProductType);

            V1.Interface.Product.IProduct obj = null;

            if (IsInterfaceOf<TProductType, V1.Interface.Product.Module.IMXXModule>())
                obj = new V1.Product.Module.MXXModule();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Module.ISTBModule>())
                obj = new V1.Product.Module.STBModule();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Module.IModule>(false))
                obj = new V1.Product.Module.Module();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.IRack>())
                obj = new V1.Product.Rack();


            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Accessory.ICable>())
                obj = new V1.Product.Accessory.Cable();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Accessory.ITelefast>())
                obj = new V1.Product.Accessory.Telefast();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Accessory.ITerminalBlock>())
                obj = new V1.Product.Accessory.TerminalBlock();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Accessory.IOtherProduct>())
                obj = new V1.Product.Accessory.OtherProduct();

            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Accessory.IAccessory>())
                obj = new V1.Product.Accessory.Accessory();


            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Option.IOption>())
                obj = new V1.Product.Option.Option();


            else if (IsInterfaceOf<TProductType, V1.Interface.Product.Device.IDevice>())
                obj = new V1.Product.Device();


            else if (IsInterfaceOf<TProductType, V1.Interface.Product.IProduct>(false))
                obj = new V1.Product.Product();


            // Reached when TProductType matched none of the listed interfaces; the caller then
            // gets default rather than an exception.
            if (obj == null)
                return default(TProductType);

            // Builds a new V1 Property per entry, so the source list is not shared. Unit is
            // written to both Unit and Unite.
            foreach (var property in objectToConvert.PropertyList)
            {
                obj.PropertyList.Add(new V1.Product.Property()
                {
                    Name = property.Name,
                    Value = property.Value,
                    Unit = property.Unit,
                    Unite = property.Unit,
                    IsDefined = property.IsDefined,
                    IncludedWhenRequired = property.IncludedWhenRequired,
                    IsCriteria = property.IsCriteria,
                    DisplayName = property.DisplayName,
                    FallbackValue = property.FallbackValue,
                    Type = property.Type,
                });
            }

            // The cast throws InvalidCastException if the chosen class does not implement
            // TProductType.
            return (TProductType)obj;
        }

        #endregion new code

        /// <summary>
        /// With a resolvable catalogName, searches that catalog by reference, then by the
        /// ruggedized field if allowed. Otherwise it falls back to a manager-wide lookup, which has
        /// no ruggedized retry.
        /// </summary>
        public static TProductType GetProductFromReference<TProductType>(string reference, string catalogName = null, bool tryRugeddized = false) where TProductType : V1.Interface.Product.IProduct
        {
            V2.Interface.Catalog.ICatalog catalog = null;
            if (catalogName != null)
                catalog = CatalogManager.Instance.GetCatalog(catalogName);

            TProductType objectToReturn = default(TProductType);

            if (catalog != null)
            {
                // Exceptions raised in this catalog branch are not caught here and reach the
                // caller.
                objectToReturn = ConvertNewObjectFormatToOldObjectFormat<TProductType>(catalog.GetProductFromReference<IProduct>(reference));
                if (objectToReturn == null && tryRugeddized)
                    objectToReturn = ConvertNewObjectFormatToOldObjectFormat<TProductType>(catalog.GetProductFromFieldName<IProduct>(PROPERTY_RUGGEDIZED_REFERENCE, reference));
            }
            else
            {
                try
                {
                    var product = CatalogManager.Instance.GetProductFromReference(reference);
                    objectToReturn = ConvertNewObjectFormatToOldObjectFormat<TProductType>(product);
                }
                catch
                {
                    // The failure is logged and swallowed; the method then returns default.
                    ApplicationContext.Logger.Error(string.Format("Cannot retrieve the following reference {0}", reference));
                }
            }

            return objectToReturn;
        }

        /// <summary>
        /// Same lookup flow as GetProductFromReference, but the catalog result is returned as-is
        /// without conversion to V1.
        /// </summary>
        public static TProductType GetNewProductFromReference<TProductType>(string reference, string catalogName = null, bool tryRugeddized = false) where TProductType : IProduct
        {
            V2.Interface.Catalog.ICatalog catalog = null;
            if (catalogName != null)
                catalog = CatalogManager.Instance.GetCatalog(catalogName);

            TProductType objectToReturn = default(TProductType);

            if (catalog != null)
            {
                objectToReturn = catalog.GetProductFromReference<TProductType>(reference);
                if (objectToReturn == null && tryRugeddized)
                    objectToReturn = catalog.GetProductFromFieldName<TProductType>(PROPERTY_RUGGEDIZED_REFERENCE, reference);
            }
            else
            {
                try
                {
                    var product = CatalogManager.Instance.GetProductFromReference(reference);
                    // An InvalidCastException here is caught below and logged as a retrieval
                    // failure.
                    objectToReturn = (TProductType)product;
                }
                catch
                {
                    ApplicationContext.Logger.Error(string.Format("Cannot retrieve the following reference {0}", reference));
                }
            }

            return objectToReturn;
        }

    }
}
