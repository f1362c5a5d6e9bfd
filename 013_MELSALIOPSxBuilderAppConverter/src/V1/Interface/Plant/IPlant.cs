/*
 * Declares the plant data model: its control units and name, plus a control network and a software
 * configuration, each of these two paired with a profile name string.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    using System.Collections.Generic;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
    using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;

    /// <summary>
    /// Object representing a plant
    /// </summary>
    public interface IPlant : IScopedObject, IDataModel
    {
        /// <summary>
        /// Get-only: the list reference cannot be replaced, but its entries can change.
        /// </summary>
        List<IControlUnit> ControlUnits { get; }
        string Name { get; set; }
        string ControlNetworkProfileName { get; set; }
        string SoftwareConfigurationProfileName { get; set; }

        IControlNetwork ControlNetwork { get; set; }
        ISoftwareConfiguration SoftwareConfiguration { get; set; }
        
        /// <summary>
        /// Settable list of IControlUnitFileInfo records.
        /// </summary>
        List<IControlUnitFileInfo> ControlUnitManifests { get; set; } 
    }
}
