/*
 * Declares two void callbacks, one receiving an area configuration and one receiving a field
 * configuration model.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area
{
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;

public delegate void AreaDelegate(IAreaConfiguration area);

public delegate void FieldDelegate(IFieldConfigurationModel field);
}
