using System.Collections.Generic;

using ConfigurationMetaModel = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.MetaModel;
using ModelInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using ProductInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using PlantModuleInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product.Module;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration.PlantConfiguration
{
    /// <summary>
    /// The automatic configuration of one control unit: its CPU and the areas built on it, with
    /// dirty, error and generation flags.
    /// </summary>
    public interface IControlUnitConfiguration
      : ModelInterface.IDataModel
    {
        #region Methods

        /// <summary>
        /// Asks whether an area of this meta model type may be added; callers check this before
        /// AddArea.
        /// </summary>
        bool CanAddArea(
          ConfigurationMetaModel.IAreaMetaModel areaType
        );

        void AddArea(
          IAreaConfiguration area
        );

        void RemoveArea(
          IAreaConfiguration area
        );

        /// <summary>
        /// Get the local area associated to the control unit
        /// </summary>
        IAreaConfiguration GetLocalArea();

        /// <summary>
        /// Get all the remote areas associated to the control unit
        /// </summary>
        IEnumerable<IAreaConfiguration> GetRemoteAreas();

        #endregion

        #region Properties
        
        /// <summary>
        /// Retrieves the value indicating if the configuration has been modified since the last save.
        /// </summary>
        bool IsDirty { get; set; }

        /// <summary>
        /// Retrieves the value indicating if the control unit is still valid or contains some invalid information.
        /// </summary>
        bool IsErroneous { get; set; }

        /// <summary>
        /// Defines the CPU to use for this control unit configuration.
        /// </summary>
        PlantModuleInterface.IMXXModule CPU { get; set; }

        /// <summary>
        /// Defines the CPU reference to use for this control unit configuration.
        /// </summary>
        string CPUReference { get; set; }

        /// <summary>
        /// Retrieves all the areas defining this configuration.
        /// </summary>
        IEnumerable<IAreaConfiguration> Areas { get; }

        /// <summary>
        /// Retrieves the value indicating whether the current control unit configuration requires to required a new generation.
        /// </summary>
        bool RequiresGeneration { get; set; }
        
        /// <summary>
        /// Typed as object, unlike GetLocalArea, so callers must cast before using it as an area.
        /// </summary>
        object LocalArea { get; }
        
        #endregion
    }
}
