/*
 * Uses the same storage as StringFieldDataModel and adds the ILargeStringField interface. It
 * declares no XmlType attribute of its own.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.Field;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers;

namespace MELSALIO.PSxBuilder.AppConverter.V1.AutoConfiguration.Field
{
    public class LargeStringFieldDataModel : StringFieldDataModel,
        ILargeStringField
    {
        LargeStringFieldDataModel() { }
    }
}
