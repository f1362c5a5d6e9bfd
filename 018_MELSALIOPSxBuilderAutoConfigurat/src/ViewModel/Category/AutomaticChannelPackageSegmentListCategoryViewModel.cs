/*
 * Category view model that shows itself only while its package segment list field allows at least
 * one product. AddFieldViewModel picks out two fields by name as they are added, and Update then
 * reads the captured segment list field. Fields must be added before Update can change visibility.
 */
using System.Linq;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category
{
	using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
	using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
	using MELSALIO.PSxBuilder.Interface.Catalog;

	public class AutomaticChannelPackageSegmentListCategoryViewModel : CategoryContentViewModel
	{
		#region Constructor
		public AutomaticChannelPackageSegmentListCategoryViewModel(
			IAutomaticChannelPackageSegmentListCategoryModel model,
			UpdateDelegate updateDelegate)
			: base(model, updateDelegate)
		{
		}

		#endregion

		#region Data handling

		public override void Update()
		{
			base.Update();

			// With no data, or with no segment list field added yet, IsVisible keeps whatever
			// base.Update left.
			if (this.Data == null)
			{
				return;
			}

			if(this.PackageSegmentListFieldViewModel != null)
			{
				// An AllowedProducts value of true for any entry makes the category visible; if
				// every value is false or the map is empty, it is hidden.
				this.IsVisible = this.PackageSegmentListFieldViewModel.Data.AllowedProducts.Any(pair => pair.Value);
			}
		}
		public StringSelectionFieldViewModel AutomaticGenerationProfileViewModel { get; set; }
		public AutomaticChannelPackageSegmentListFieldViewModel PackageSegmentListFieldViewModel { get; set; }

		#endregion

		public override void AddFieldViewModel(IFieldViewModel field)
		{
			base.AddFieldViewModel(field);
			// Other field names are kept only by the base. A matching name on a field of another
			// type makes the cast throw InvalidCastException.
			switch (field.Name)
			{
				case "AutomaticGenerationProfile":
					this.AutomaticGenerationProfileViewModel = (StringSelectionFieldViewModel)field;
					break;
				case "AutomaticChannelPackageSegmentList":
					this.PackageSegmentListFieldViewModel = (AutomaticChannelPackageSegmentListFieldViewModel)field;
					break;
			}

		}
	}
}
