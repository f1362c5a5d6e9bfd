/*
 * Loads a plant from a file path with optional options (default null), returns a bool, and exposes
 * the plant as DataModel.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IPlantModel
  {
    IPlant DataModel { get; }

    bool Load(string filePath, IPlantOptions options = null);
  }
}
