namespace MELSALIO.Common.Resources.BillOfMaterial
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Constants
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MELSALIO.Common.Resources.BillOfMaterial.Constants", typeof(Constants).Assembly);
                }

                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        ///   Looks up a localized string similar to PriceFile_V2.xlsx.
        /// </summary>
        public static string PRICE_XLSX
        {
            get { return ResourceManager.GetString("PRICE_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount_V2.xlsx.
        /// </summary>
        public static string DISCOUNT_XLSX
        {
            get { return ResourceManager.GetString("DISCOUNT_XLSX", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PriceFile.xml.
        /// </summary>
        public static string PRICE_XML
        {
            get { return ResourceManager.GetString("PRICE_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.xml.
        /// </summary>
        public static string DISCOUNT_XML
        {
            get { return ResourceManager.GetString("DISCOUNT_XML", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Price.
        /// </summary>
        public static string PRICE_FILE
        {
            get { return ResourceManager.GetString("PRICE_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Discount.
        /// </summary>
        public static string DISCOUNT_LIST_TAG
        {
            get { return ResourceManager.GetString("DISCOUNT_LIST_TAG", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Common_Utilities.
        /// </summary>
        public static string Common_Utilities_MODULE_NAME
        {
            get { return ResourceManager.GetString("Common_Utilities_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BillOfMaterial.
        /// </summary>
        public static string BillOfMaterial_MODULE_NAME
        {
            get { return ResourceManager.GetString("BillOfMaterial_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to PlantEdition.
        /// </summary>
        public static string PlantEdition_MODULE_NAME
        {
            get { return ResourceManager.GetString("PlantEdition_MODULE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM.xml.
        /// </summary>
        public static string XML_OUTPUT_FILE
        {
            get { return ResourceManager.GetString("XML_OUTPUT_FILE", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to BOM_ClientSetup.xml.
        /// </summary>
        public static string SETUP_FILE_NAME
        {
            get { return ResourceManager.GetString("SETUP_FILE_NAME", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to CANopen.
        /// </summary>
        public static string CONTROL_NETWORK_LOCATION
        {
            get { return ResourceManager.GetString("CONTROL_NETWORK_LOCATION", resourceCulture); }
        }

        /// <summary>
        ///   Looks up a localized string similar to Software.
        /// </summary>
        public static string SOFTWARE_ITEM_NAME
        {
            get { return ResourceManager.GetString("SOFTWARE_ITEM_NAME", resourceCulture); }
        }
    }
}
