using System.Windows;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    public interface IViewModelVisibility
    {
        /// <summary>
        /// Is the screen visible in the graphical ui
        /// </summary>
        Visibility IsVisible { get; set; }
    }

    /*************************************************/
}
