/*
 * Holds a plant data model and loads it from a file path.
 */
namespace MELSALIO.PSxBuilder.Interface.Plant
{
    public interface IPlantModel
    {
        IPlant DataModel { get; }

        bool Load(string filePath, IPlantOptions options = null);
    }
}
