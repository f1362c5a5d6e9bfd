using MELSALIO.Common.Interface.Model;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// Root model of one control unit: its areas, its shared fields and the selected CPU.
    /// </summary>
    public interface IControlUnitConfiguration : IDataModel, IDynamicPropertyList
    {
        /// <summary>
        /// Raised with the area concerned when the area set changes.
        /// </summary>
        AreaDelegate UpdateDelegate { get; set; }

        /// <summary>
        /// Raised when any field in the control unit changes.
        /// </summary>
        FieldDelegate FieldChangedDelegate { get; set; }

        IProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// Checks the area definition's MinimumCount and MaximumCount before an area is added.
        /// </summary>
        bool CanAddArea(IAreaDefinition areaMetaModel);

        bool CanRemoveArea(IAreaDefinition areaMetaModel);

        /// <summary>
        /// Passing false skips rebuilding field dependencies, which allows bulk loading;
        /// dependencies then have to be rebuilt afterwards.
        /// </summary>
        bool AddArea(IAreaConfiguration area, bool updateFieldDependencies = true);

        void RemoveArea(IAreaConfiguration area);

        void AddSharedField(IFieldConfigurationModel fieldModel);

        /// <summary>
        /// There is one local area; every other area is remote.
        /// </summary>
        IAreaConfiguration GetLocalArea();

        IEnumerable<IAreaConfiguration> GetRemoteAreas();

        /// <summary>
        /// Gets or sets a value indicating whether the control unit configuration has been modified
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the current stage is erroneous
        /// </summary>
        bool IsErroneous { get; set; }

        /// <summary>
        /// Gets or sets the selected MPC
        /// </summary>
        IMXXModule CPU { get; set; }
        /// <summary>
        /// Reference string of the CPU, kept next to the CPU module so it can be serialized.
        /// </summary>
        string CPUReference { get; set; }

        /// <summary>
        /// Gets the list of areas
        /// </summary>
        IEnumerable<IAreaConfiguration> Areas { get; }

        /// <summary>
        /// Gets the list of shared fields
        /// </summary>
        IEnumerable<IFieldConfigurationModel> SharedFields { get; }

        /// <summary>
        /// Gets or sets whether the current bill of automation requires a new generation (triggered by user-input)
        /// </summary>
        bool RequiresGeneration { get; set; }
        }
}
