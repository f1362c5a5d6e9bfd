/*
 * Names the seven GUI editors, from preferences and project details through configuration to the
 * bill of material.
 */
namespace MELSALIO.PSxBuilder.Interface.External
{
    /// <summary>
    /// Lists the available GUI editors
    /// </summary>
    public enum EGUIEditor
    {
        /// <summary>
        /// Values are numbered from 0 in declaration order, so inserting one shifts every later
        /// value.
        /// </summary>
        PreferenceEditor,
        
        ProjectNameEditor,

        ProjectInformationEditor,

        AutoConfigurationEditor,

        ConfigurationEditor,

        ConfigurationAdvancedEditor,

        BillOfMaterialEditor,
    }
}
