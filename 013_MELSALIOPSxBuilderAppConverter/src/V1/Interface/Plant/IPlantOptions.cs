/*
 * Options for IPlantModel.Load, whose options parameter defaults to null.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IPlantOptions
    {
        bool ImportProjectProfilesInUserWorkspace { get; set; }
    }
}
