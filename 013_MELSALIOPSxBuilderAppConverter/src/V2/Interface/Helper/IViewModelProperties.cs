/*
 * Common view model state: WPF visibility, focus, dirty flag and names.
 */
using System.Windows;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface IViewModelProperties
    {


        Visibility ViewIsVisible { get; set; }
        bool HasFocus { get; set; }
        /// <summary>
        /// Getter only here; the controller-based IViewModelBase redeclares it with a setter.
        /// </summary>
        bool CanLooseFocus { get; }


        string DisplayName { get; }
        string Name { get; }
        bool IsDirty { get; set; }
    }
    /*************************************************/
}
