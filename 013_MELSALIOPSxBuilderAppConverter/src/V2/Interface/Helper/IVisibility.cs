using System.Windows;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    public interface IVisibility
    {
        /// <summary>
        /// Is the screen visible in the graphical ui
        /// </summary>
        bool IsVisible { get; set; }
    }

    /*************************************************/
}
