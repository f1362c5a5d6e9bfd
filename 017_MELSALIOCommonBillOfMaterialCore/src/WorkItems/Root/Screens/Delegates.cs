using System.Globalization;
using MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens.ViewModels;
using MELSALIO.Common.Interface.Product;

namespace MELSALIO.Common.BillOfMaterial.Core.WorkItems.Root.Screens
{
    /// <summary>
    /// Tells the exporters whether prices are shown (and so written).
    /// </summary>
    public delegate bool ExportDelegate();

    /// <summary>
    /// Asks the screen to refresh a value that depends on the rows (grand total, item prices).
    /// </summary>
    public delegate void InvalidateDelegate();

    /// <summary>
    /// The culture prices are formatted with.
    /// </summary>
    public delegate CultureInfo GetCultureDelegate();

    /// <summary>
    /// The row view model shown for an item.
    /// </summary>
    public delegate BOMRecordViewModel FindViewModelDelegate(IItem item);
}
