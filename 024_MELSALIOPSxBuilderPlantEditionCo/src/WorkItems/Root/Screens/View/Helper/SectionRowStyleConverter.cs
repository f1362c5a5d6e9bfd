/*
 * Picks a row style per item: a SectionGroupViewModel gets GroupStyle, and any other item,
 * including null, gets NormalStyle, with both styles supplied by whoever creates the selector.
 */
using MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.View.Helper
{
	public class SectionRowStyleConverter : StyleSelector
	{
		public Style NormalStyle
		{ get; set; }
		public Style GroupStyle
		{ get; set; }

	    public override Style SelectStyle(object item, DependencyObject container)
	    {
            var viewModel = item as SectionGroupViewModel;
            if (viewModel != null)
            {
                return GroupStyle;
            }
            return NormalStyle;
	    }
	}
}
