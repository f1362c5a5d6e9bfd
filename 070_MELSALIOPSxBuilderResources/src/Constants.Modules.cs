/*
 * Each getter below evaluates its flat Constants member on every read instead of storing a copy. A
 * value produced by the flat member is therefore seen at once through both names, and renaming a
 * flat member breaks only these forwarding getters.
 */
namespace MELSALIO.PSxBuilder.Resources
{
    /// <summary>
    /// The control-unit editors' constants as the modules name them (Constants.ControlUnitEdition.MODULE_NAME, ...):
    /// the same strings as the flat keys ControlUnitEdition_* and ControlUnitConfiguration_*.
    /// </summary>
    public partial class Constants
    {
        /// <summary>
        /// Each property pairs with the flat member whose name prefixes its own name with
        /// ControlUnitEdition_, so adding a constant means adding both halves.
        /// </summary>
        public static class ControlUnitEdition
        {
            public static string MODULE_NAME
            {
                get { return ControlUnitEdition_MODULE_NAME; }
            }

            public static string ACCESSORIES_RESULTS
            {
                get { return ControlUnitEdition_ACCESSORIES_RESULTS; }
            }

            public static string DEFAULT_XML_FILE
            {
                get { return ControlUnitEdition_DEFAULT_XML_FILE; }
            }

            public static string RESSOURCE_XML
            {
                get { return ControlUnitEdition_RESSOURCE_XML; }
            }

            public static string XML_FILE
            {
                get { return ControlUnitEdition_XML_FILE; }
            }

            public static string XSD_FILE
            {
                get { return ControlUnitEdition_XSD_FILE; }
            }
        }

        /// <summary>
        /// Exposes only MODULE_NAME, forwarded from ControlUnitConfiguration_MODULE_NAME.
        /// </summary>
        public static class ControlUnitConfiguration
        {
            public static string MODULE_NAME
            {
                get { return ControlUnitConfiguration_MODULE_NAME; }
            }
        }
    }
}
