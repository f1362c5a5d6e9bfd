/*
 * Exposes a view model's visibility as a WPF Visibility value.
 */
using System.Windows;

namespace MELSALIO.Common.Interface.Helper
{
    public interface IViewModelVisibility
    {
        Visibility IsVisible { get; set; }
    }
}
