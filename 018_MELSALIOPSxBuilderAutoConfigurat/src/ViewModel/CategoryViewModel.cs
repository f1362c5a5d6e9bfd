/*
 * Presents a catalog category definition to the view with its name, tooltip and descriptions, and
 * decides whether its row is shown. A row is visible only when the category is enabled, the row
 * flag is set, and a delegate supplied by the caller returns true. Update re-raises IsVisible and
 * then runs an optional callback.
 */
using MELSALIO.Common.CustomControls;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
	public class CategoryViewModel : ViewModelBase<ICategoryDefinition>, IConfigurationItemViewModel, ICollapsibleItemViewModel
	{
		UpdateDelegate _updateDelegate;
		private CategoryVisibilityDelegate _isVisibleDelegate;
		private bool _isRowVisible = true;
		private bool _isEnabled = true;

		public CategoryViewModel(ICategoryDefinition model, CategoryVisibilityDelegate isVisibleDelegate, UpdateDelegate updateDelegate=null)
			: base(model)
		{
			_updateDelegate = updateDelegate;
			_isVisibleDelegate = isVisibleDelegate;
		}

		public string Tooltip
		{
			get
			{
				return Data.Tooltip;
			}
		}

		public string Name
		{
			get
			{
				return Data.Name;
			}
		}

        public string DisplayName
        {
            get
            {
                return Data.ShortDescription;
            }
        }

        public string Description
        {
            get
            {
                return Data.LongDescription;
            }
        }

        public bool IsVisible
        {
            get { return _isEnabled && _isRowVisible && _isVisibleDelegate.Invoke(this); }
            set
            {
                // While the category is disabled, writes to IsVisible are ignored. The row flag
                // keeps its earlier value and takes effect again once the category is re-enabled.
                if (!_isEnabled)
                    return;

                _isRowVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }


		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				// IsVisible is raised instead of IsEnabled because enabling changes the combined
				// visibility that the view binds to.
				OnPropertyChanged("IsVisible");
			}
		}

		public override void Update()
		{
			if (Data == null)
				return;

			OnPropertyChanged("IsVisible");
			// The callback defaults to null in the constructor, so it runs only when a caller
			// supplied one.
			if (_updateDelegate != null)
				_updateDelegate.Invoke();
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

	    public CategoryContentViewModel GetViewModelFrom(object dataContext)
	    {
	        var areaViewModel = dataContext as AreaViewModel;
	        // The area's content view model is looked up by this category's name.
	        return areaViewModel.GetCategoryContentViewModels(Data.Name);
	    }
	}
}
