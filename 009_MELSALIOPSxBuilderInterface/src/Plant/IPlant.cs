using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using System.Collections.Generic;

namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Called without arguments, so clients must read the new state from the plant.
    /// </summary>
    public delegate void PlantUpdatedDelegate();

    /// <summary>
    /// Represent the high level model of a Plant ( a project in EcoStruxure control expert terms)
    /// This model don't handle any versionning mecanism ( xaftool versionning)
    /// </summary>
    public interface IPlant : IDynamicPropertyList, IDataModel
    {
        /// <summary>
        /// The name of the plant
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// threads model ( profibus ethernet ( a plant may contains more than one controlnetwork ?!! ) Modbus+)
        /// </summary>
        IControlNetwork ControlNetwork { get; set; }

        /// <summary>
        /// Profile chosen for software generation , projet information and so on
        /// </summary>
        ISoftwareConfiguration SoftwareConfiguration { get; set; }

        /// <summary>
        /// This model don't handle the hashtable groups, the xaftool do, let it for now, may be moved to the model later
        /// export/xchange/subdrop.xan
        /// </summary>
        List<IControlUnit> ControlUnits
        {
            // Read-only list; use AddControlUnit and RemoveControlUnit so checks and update events
            // run.
            get;
        }

        /// <summary>
        /// Xaf files name + path + files in the project directory
        /// </summary>
        List<IControlUnitFileInfo> ControlUnitManifests
        {
            get; set;
        }

        /// <summary>
        /// The plant delegate ( based on .net C# delegate pattern) allowing the model to update the clients without loading the whole generation server for sending updates
        /// </summary>
        PlantUpdatedDelegate PlantUpdatedDelegate
        {
            // Invoked by RaisePlantUpdate so clients can refresh without reloading the generation
            // server.
            get; set;
        }

        /// <summary>
        /// Notifies PlantUpdatedDelegate subscribers.
        /// </summary>
        void RaisePlantUpdate();

        /// <summary>
        /// return an unique name for the controlunit
        /// </summary>
        /// <returns></returns>
        string GenerateUniqueName();

        /// <summary>
        /// Rename plant and trigger update event
        /// </summary>
        /// <param name="newName"></param>
        void RenamePlant(string newName);

        /// <summary>
        /// clean the plant object tree, synch it with the offices files and update the UI of the plant
        /// </summary>
        void ResetPlant();

        /// <summary>
        /// add one control unit inside the plant also
        /// check the number of processor on the thread ( some cpu has already 2 processors), if the actual number of controlunit + add > number of processor
        /// the controlUnit file is not added , return false
        /// </summary>
        /// <param name="controlUnit">the controlunit file</param>
        /// <param name="fileInfo">the controlunit fileInfo</param>
        /// <param name="directory">the directory of the controlunit</param>
        /// <returns></returns>
        bool AddControlUnit(IControlUnit controlUnit, IControlUnitFileInfo fileInfo = null, string directory = null);

        /// <summary>
        /// Update a Control Unit in a plant.
        /// </summary>
        /// <returns></returns>
        bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit);

        /// <summary>
        /// Remove on control unit from the plant
        /// </summary>
        /// <returns></returns>
        void RemoveControlUnit(IControlUnit controlUnit);

        /// <summary>
        /// recalculate all statistics
        /// </summary>
        void UpdateStatistics();

        /// <summary>
        /// get control unit statistics
        /// </summary>
        /// <param name="controlUnit"></param>
        /// <returns></returns>
        IConfigurationStatistics GetControlUnitStatistics(IControlUnit controlUnit);

        /// <summary>
        /// Update control unit statistics
        /// </summary>
        /// <param name="inGeneration"></param>
        /// <returns></returns>
        IConfigurationStatistics UpdateControlUnitStatistics(IControlUnit controlUnit, bool inGeneration = false);

        /// <summary>
        /// Get All control unit from the plant
        /// </summary>
        /// <returns>List of control unit</returns>
        IEnumerable<IControlUnit> GetControlUnits();

        /// <summary>
        /// Get the number of control units in the plant
        /// </summary>
        /// <returns>Number of control units</returns>
        int GetControlUnitCount();

        /// <summary>
        /// Rename a control unit.
        /// </summary>
        /// <param name="oldName"></param>
        /// <param name="newName"></param>
        /// <returns></returns>
        bool RenameControlUnit(string oldName, string newName);
    }
}
