/*
 * Models a plant: its name, control network, software configuration, control units and their file
 * manifests, plus an update callback. Control units are added, updated, renamed and removed
 * through methods, most of which report the outcome as a bool. Statistics can be refreshed for the
 * whole plant or for one unit.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  /// <summary>
  /// A parameterless callback type; IPlant stores one in PlantUpdatedDelegate next to
  /// RaisePlantUpdate.
  /// </summary>
  public delegate void PlantUpdatedDelegate();

  public interface IPlant : IDynamicPropertyList, IDataModel
  {
    string Name { get; set; }
    IControlNetwork ControlNetwork { get; set; }
    ISoftwareConfiguration SoftwareConfiguration { get; set; }
    /// <summary>
    /// The property has no setter, so the list object cannot be swapped, but its content is still a
    /// mutable List.
    /// </summary>
    List<IControlUnit> ControlUnits { get; }
    List<IControlUnitFileInfo> ControlUnitManifests { get; set; }
    PlantUpdatedDelegate PlantUpdatedDelegate { get; set; }

    void RaisePlantUpdate();

    string GenerateUniqueName();
    void RenamePlant(string newName);
    void ResetPlant();
    /// <summary>
    /// fileInfo and directory are optional and default to null; the bool result reports whether the
    /// unit was added.
    /// </summary>
    bool AddControlUnit(IControlUnit controlUnit, IControlUnitFileInfo fileInfo = null, string directory = null);
    bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit);
    void RemoveControlUnit(IControlUnit controlUnit);

    void UpdateStatistics();
    IConfigurationStatistics GetControlUnitStatistics(IControlUnit controlUnit);
    /// <summary>
    /// inGeneration defaults to false; unlike GetControlUnitStatistics, this call carries an Update
    /// name and an extra flag.
    /// </summary>
    IConfigurationStatistics UpdateControlUnitStatistics(IControlUnit controlUnit, bool inGeneration = false);

    IEnumerable<IControlUnit> GetControlUnits();
    int GetControlUnitCount();

    /// <summary>
    /// Renames by old and new name strings rather than by unit reference, and returns a bool.
    /// </summary>
    bool RenameControlUnit(string oldName, string newName);
  }
}
