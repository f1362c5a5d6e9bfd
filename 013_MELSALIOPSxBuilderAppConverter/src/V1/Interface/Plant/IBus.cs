/*
 * Declares a bus as a scoped object whose only member of its own is a settable list of the islands
 * on it, so the list can be read, changed in place or replaced as a whole.
 */
using System;
using System.Collections.Generic;

using ProductInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using LegacyPlantInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Legacy;
using PlantEnum = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Enum;
using PlantPropInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation;
using PlantValInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.Validation;
using PlantScriptInterface = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.script;
using V1Model = MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;

using V1AutoConfig = MELSALIO.PSxBuilder.AppConverter.V1.Interface.AutoConfiguration;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant
{
    public interface IBus
        : ProductInterface.IScopedObject
    {
        #region Properties

        /// <summary>
        /// The setter lets callers swap the whole list, and because it is a List&lt;T&gt; they can
        /// also add or remove islands directly.
        /// </summary>
        List<IIsland> IslandListDataModel { get; set; }

        #endregion
    }
}
