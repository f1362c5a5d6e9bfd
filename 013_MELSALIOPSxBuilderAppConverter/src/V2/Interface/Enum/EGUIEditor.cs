/*
 * Names the editors the GUI can open, as plain sequential values from PreferenceEditor at zero to
 * BillOfMaterialEditor at six.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum
{
    /*************************************************/

	public enum EGUIEditor
	{
		PreferenceEditor,
		ProjectNameEditor,
		ProjectInformationEditor,
		AutoConfigurationEditor,
		ConfigurationEditor,
		ConfigurationAdvancedEditor,
		BillOfMaterialEditor
	}

    /*************************************************/


}
