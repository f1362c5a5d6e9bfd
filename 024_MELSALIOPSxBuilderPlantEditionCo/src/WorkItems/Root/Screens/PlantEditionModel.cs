using ALVATRO.ToolPattern.Presentation.Data;
using MELSALIO.PSxBuilder.ConfigurationBuilder.Model;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Implements the root screen model.
    /// </summary>
    public class PlantEditionModel : ModelView
    {
        #region KonstruktorenManager

        /// <summary>
        /// Initializes a new instance of the PlantEditionModel class.
        /// </summary>
        public PlantEditionModel()
        {
        }

        #endregion
    }
}
