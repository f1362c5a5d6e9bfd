/*
 * Settings data class with no members of its own, serialized under the same Root element with no
 * namespace.
 */
using System.Xml.Serialization;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.PSxBuilder.Utilities;
using MELSALIO.Common.Utilities;

using ALVATRO.ToolPattern.Presentation.Data;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Screens.Main
{
    [XmlRoot(ElementName = "Root", Namespace = "", IsNullable = false)]
    public class MainSettingsModelSerializerClass : DataModelBase
    {
    }
 }
