using ALVATRO.ToolPattern.Data;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface IObservableObject
    {
        /// <summary>
        /// Allows to ViewModel to redefine it index for manual ordering
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// This method is provided for preparing the datamodel view so that
        /// it only contains the data required by the UI.
        /// </summary>
        void InitializeUI();
    }
    /*************************************************/

}
