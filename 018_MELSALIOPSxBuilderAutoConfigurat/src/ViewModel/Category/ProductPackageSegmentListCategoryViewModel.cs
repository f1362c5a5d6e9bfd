using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category
{
	using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
	using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
	using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
	using MELSALIO.PSxBuilder.Interface.Catalog;

	public class ProductPackageSegmentListCategoryViewModel : CategoryContentViewModel
	{
		/// <summary>Initializes a new instance of the <see cref="ProductPackageSegmentListCategoryViewModel" /> class.
		/// The MasterDetailsCategoryViewModel is e.g. used for the MasterDetailsControl and the SimpleMasterDetailsControl. The
		/// ProductPackageSegmentListFieldviewModel will be used in master/detail view which is generic and
		/// constructed in the unity</summary>
		/// <param name="model">The model.</param>
		/// <param name="updateDelegate">The update delegate.</param>
		public ProductPackageSegmentListCategoryViewModel(
			IProductPackageSegmentListCategoryModel model,
			UpdateDelegate updateDelegate)
			: base(model, updateDelegate)
		{
		}
		/// <summary>
		/// Stays null until AddFieldViewModel receives one of the matching field names.
		/// </summary>
		public ProductPackageSegmentListFieldViewModel PackageSegmentListFieldViewModel { get; set; }

		public override void AddFieldViewModel(IFieldViewModel field)
		{
			base.AddFieldViewModel(field);
			switch (field.Name)
			{
				// Both names fill the same property, so whichever of them is added last replaces
				// the earlier one. A field of another type under either name makes the cast throw
				// InvalidCastException.
				case "CanOpenChannelPackageSegmentList":
				case "ModuleCountListPerSegment":
					this.PackageSegmentListFieldViewModel = (ProductPackageSegmentListFieldViewModel)field;
					break;
			}

		}
	}
}
