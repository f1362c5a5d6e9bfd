/*
 * Product package field view model for the product selector that adds selector settings, while
 * both SetData overloads pass straight to the base.
 */
namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field
{
	using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
	using MELSALIO.PSxBuilder.Interface.Catalog;
	using MELSALIO.PSxBuilder.ProductSelector.Core.WorkItems.Root.Screens.Model;

	public class ProductSelectorFieldViewModel : ProductPackageFieldViewModel
	{
		private SelectorSettings _selectorSettings;
		#region Constructor
		public ProductSelectorFieldViewModel(IProductPackageField model, FieldUpdatedDelegate fieldUpdatedDelegate)
			: base(model, fieldUpdatedDelegate)
		{
		}
		#endregion
		#region MVVM binding
		/// <summary>
		/// Set the data for ProductSelector
		/// </summary>
		public override void SetData(IProductPackageField dataModel)
		{
			base.SetData(dataModel);
		}

		public override void SetData(IFieldConfigurationModel dataModel)
		{
			base.SetData(dataModel);
		}

		#endregion
		#region Properties
		public SelectorSettings ProductSelectorSettings
		{
			get
			{
				// While _selectorSettings is null, each read returns a new default instance, so
				// changes made to a returned object are lost on the next read. The defaults
				// overwrite silently, allow quantity edits, hide and lock the profile name and do
				// not save the profile.
				return this._selectorSettings ?? new SelectorSettings()
				{
					SilentOverwrite = true,
					AllowRenameEvent = false,
					CanDeleteSubPackage = false,
					CanEditPackageQuantity = true,
					ShowProfileName = false,
					CanEditProfileName = false,
					DoNotSaveProfile = true,
					ShowUpdateProfileButton = false
				};
			}
		}
		#endregion
	}
}
