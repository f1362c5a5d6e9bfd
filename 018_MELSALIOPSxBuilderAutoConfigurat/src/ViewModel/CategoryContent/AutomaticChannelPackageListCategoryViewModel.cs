/*
 * Keeps typed references to three fields of a category screen, picked out by field name as each
 * field view model is added. The base class still receives every field. The properties stay null
 * until a field with the matching name has been added.
 */
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.CategoryContent
{
	public class AutomaticChannelPackageListCategoryViewModel : CategoryContentViewModel
	{
		public AutomaticChannelPackageListCategoryViewModel(IAutomaticChannelPackageListCategoryModel model, UpdateDelegate updateDelegate) : base(model, updateDelegate)
		{

		}

        public StringSelectionFieldViewModel AutomaticGenerationProfileViewModel { get; set; }

        public IntegerFieldViewModel GlobalProductCountViewModel { get; set; }

        public ChannelPackageListFieldViewModel PackageListFieldViewModel { get; set; }

		public override void AddFieldViewModel(IFieldViewModel field)
		{
			// The base call runs first, so every field is passed on to the base even when its name
			// matches no case below.
			base.AddFieldViewModel(field);
			// Unmatched names are ignored. A matching name whose field has another type throws
			// InvalidCastException at the cast. A repeated name replaces the earlier reference.
			switch (field.Name)
			{
				case "AutomaticGenerationProfile":
                    AutomaticGenerationProfileViewModel = (StringSelectionFieldViewModel)field;
                    break;

                case "GlobalChannelCount":
                    GlobalProductCountViewModel = (IntegerFieldViewModel)field;
                    break;

                case "ChannelCountList":
                    PackageListFieldViewModel = (ChannelPackageListFieldViewModel)field;
					break;
			}
		}
	}
}
