/*
 * Declares a typed callback that takes an area configuration and returns an area configuration.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration
{

using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Area;

public delegate IAreaConfiguration DuplicateAreaDelegate(IAreaConfiguration area);
}
