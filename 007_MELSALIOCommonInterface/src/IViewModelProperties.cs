/*
 * State a view model exposes: visibility, focus and whether it may lose focus, its names, and a
 * dirty flag.
 */
using System.Windows;

namespace MELSALIO.Common.Interface
{
    public interface IViewModelProperties
    {
        Visibility ViewIsVisible { get; set; }

        bool HasFocus { get; set; }

        bool CanLooseFocus { get; }

        string DisplayName { get; }

        string Name { get; }

        bool IsDirty { get; set; }
    }
}
