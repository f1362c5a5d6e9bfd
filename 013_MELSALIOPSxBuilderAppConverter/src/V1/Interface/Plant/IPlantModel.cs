/*
 * Declares plant operations: loading from a file or creating, renaming, and adding, updating,
 * removing, listing, counting and renaming control units, with DataModel exposing the IPlant. Four
 * getters give a control unit's working, temporary and configuration file paths.
 */
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{

    public interface IPlantModel
    {
        IPlant DataModel { get; }
        /// <summary>
        /// options defaults to null, so IPlantOptions may be omitted; the result is a bool status.
        /// </summary>
        bool Load(string filePath, IPlantOptions options = null);
        string GenerateUniqueName();
        bool Create();
        void RenamePlant(string newName);
        bool AddControlUnit(IControlUnit controlUnit);
        bool UpdateControlUnit(IControlUnit oldControlUnit, IControlUnit newControlUnit);
        void RemoveControlUnit(IControlUnit controlUnit);
        IEnumerable<IControlUnit> GetControlUnits();
        int GetControlUnitCount();
        bool RenameControlUnit(string oldName, string newName);
        
        string GetControlUnitWorkingDirectoryPath(IControlUnit controlUnit);
        string GetControlUnitTmpDirectoryPath(IControlUnit controlUnit);
        string GetGeneratedConfigurationFilePath(IControlUnit controlUnit);
        string GetAutomaticConfigurationFilePath(IControlUnit controlUnit);
    }
}
