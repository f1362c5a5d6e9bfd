/*
 * Looks up a controller reference in the PAC catalog to find which Unity version and package
 * support it, and exposes the result through read-only properties. The first constructor starts
 * from the reference as Unity names it and tries each catalog generation's per-version reference
 * field, newest first. The second starts from a catalog reference plus a version and an installed
 * package, and reads the per-version fields of the generation product. Both get the catalog from
 * CatalogManager.Instance and build field names from the format constants, so those constants must
 * match the catalog's field names. IsSupported stays false unless a match is found, and the other
 * properties may then be left null.
 */
using MELSALIO.PSxBuilder.Interface.Unity;
using MELSALIO.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog.Base;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    public class UnityProduct : IUnityProduct
    {
        #region Constants
        /// <summary>
        /// Filled with two-digit major and minor numbers, so 11 and 0 give V11_00.
        /// </summary>
        public const string UNITY_VERSION = "V{0}_{1}";
        /// <summary>
        /// Stripped from the enum names of installed packages so that they compare equal to entries
        /// in the package list.
        /// </summary>
        public const string PROPERTY_UNITY_UNDERSCORE = "UNITY_";
        /// <summary>
        /// Catalog field holding the ';'-separated package list for one version, e.g. UNITY_V11_00.
        /// </summary>
        public const string PROPERTY_UNITY_VERSION = "UNITY_{0}";
        /// <summary>
        /// Per-version fields for the Unity-side reference and version, e.g. Reference_V10_00 and
        /// Version_V10_00.
        /// </summary>
        public const string PROPERTY_REFERENCE = "Reference_{0}";
        public const string PROPERTY_VERSION = "Version_{0}";

        #endregion
        #region Properties

        public string Reference                 { get; private set; }
        public string Version                   { get; private set; }
        public IProduct Product                 { get; private set; }

        public string UnityVersion              { get; private set; }
        public string UnityPackage              { get; private set; }
        public bool IsSupported                 { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Reference keeps the argument whether or not a match is found; the other outputs are set
        /// only on a match.
        /// </summary>
        public UnityProduct(string referenceInUnity)
        {
            //initialize
            Reference = referenceInUnity;
            IsSupported = false;
            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();

            //get UnityVersion
            List<string> oUnityVersions = new List<string>() { "V11_00", "V10_00", "V08_10" };
            // Versions are tried in list order and the loop breaks on the first hit, so a
            // reference known to several versions gets the newest one in the list.
            foreach (string unityVersion in oUnityVersions)
            {
                //get product, internal enumeration can be V11_00, V10_00, V08_10
                string enumeration = string.Format(PROPERTY_REFERENCE, unityVersion);
                // Finds the generation product whose Reference_<version> field equals the Unity
                // reference.
                IProduct product = catalog.Generation.GetProductFromFieldName<IProduct>(enumeration, Reference);
                //if the product is found by enumeration in catalog , its supported by Unity 
                if (product != null)
                {
                    IsSupported = true;

                    //extract 
                    UnityVersion = unityVersion;
                    string propertyVersion = string.Format(PROPERTY_UNITY_VERSION, UnityVersion);
                    // Keeps only the first package of the list, so "A;B" gives "A".
                    UnityPackage = product.GetPropertyValue<string>(propertyVersion).Split(';').FirstOrDefault();
                    string propertyKeyVersion = string.Format(PROPERTY_VERSION, UnityVersion);
                    Version = product.GetPropertyValue<string>(propertyKeyVersion);
                    // Product comes from the main catalog, keyed by the generation product's own
                    // reference rather than the Unity one.
                    Product = catalog.GetProductFromReference<IProduct>(product.Reference);
                    break;
                }
            }
        }

        /// <summary>
        /// Works in the other direction: it checks that the installed package appears in the
        /// product's package list for the given version, and only then reads the Unity-side
        /// reference and version.
        /// </summary>
        public UnityProduct(string reference, int majorVersion, int minorVersion, UNITY_PACKAGE_INSTALLED package)
        {
            //no packages installed
            if (package == UNITY_PACKAGE_INSTALLED.NO_UNITY)
            {
                IsSupported = false;
                return;
            }

            //sanitize
            reference = reference.Replace(" ", "");
            // Spaces are removed and everything from the last dot onward is dropped, so "ABC
            // 12.03" becomes "ABC12".
            if (reference.Contains('.'))
            {
                reference = reference.Substring(0, reference.LastIndexOf(".", StringComparison.InvariantCulture));
            }
            //initialize
            UnityVersion    = string.Format(UNITY_VERSION, majorVersion.ToString("00"), minorVersion.ToString("00"));
            PACCatalog catalog = CatalogManager.Instance.GetCatalog<PACCatalog>();
            // Product is set before support is known, so it can be non-null even when IsSupported
            // ends false.
            Product         = catalog.GetProductFromReference<IProduct>(reference); 
            var generationProduct =catalog.Generation.GetProductFromReference<IProduct>(reference);
            //get UnityPackage
            string propertyName         = string.Format(PROPERTY_UNITY_VERSION, UnityVersion);
            // The null-conditional handles a reference absent from the generation catalog, which
            // then takes the unsupported branch.
            string value = generationProduct?.GetPropertyValue<string>(propertyName);
            if (string.IsNullOrEmpty(value))
            {
                IsSupported = false;
                return;
            }

            var packages = value.Split(';');
            // An enum name of the form UNITY_<name> becomes <name>, which is the form the list
            // entries use.
            string currentPackage       = package.ToString().Replace(PROPERTY_UNITY_UNDERSCORE, "");
            // Exact, case-sensitive match against each list entry; no match leaves UnityPackage
            // null.
            UnityPackage                = packages.FirstOrDefault(item=> item == currentPackage );

            //no matching package is supported
            if (string.IsNullOrEmpty(UnityPackage))
            {
                IsSupported = false;
                return;
            }

            //get rest of values
            IsSupported                 = true;
            string referenceProperty    = string.Format(PROPERTY_REFERENCE, UnityVersion);
            // Reference is replaced by the Unity-side reference for this version, not the catalog
            // reference passed in.
            Reference                   = generationProduct.GetPropertyValue<string>(referenceProperty);
            string versionProperty        = string.Format(PROPERTY_VERSION, UnityVersion);
            Version                     = generationProduct.GetPropertyValue<string>(versionProperty);
        }

        #endregion

    }
}
