/*
 * Presents a catalog category group definition to the view, with its name, tooltip and
 * descriptions as read-only properties, and tracks whether the group is visible and collapsed.
 * Visibility combines a local flag with a delegate supplied by the caller. Update re-raises the
 * IsVisible notification so that bindings query that delegate again.
 */
using MELSALIO.Common.CustomControls;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
	public class CategoryGroupViewModel : ViewModelBase<ICategoryGroupDefinition>, IConfigurationItemViewModel, ICollapsibleItemViewModel, ICollapsibleGroupViewModel
	{
		ToggleCategoryGroupDelegate _toggleDelegate;
		CategoryGroupVisibilityDelegate _isVisibleDelegate;
		bool _isVisible = true;
		/// <summary>
		/// Groups start out collapsed until the view or a caller sets this flag to false.
		/// </summary>
		bool _isCollapsed = true;

		public CategoryGroupViewModel(ICategoryGroupDefinition model, ToggleCategoryGroupDelegate toggleDelegate, CategoryGroupVisibilityDelegate isVisibleDelegate)
			: base(model)
		{
			_toggleDelegate = toggleDelegate;
			_isVisibleDelegate = isVisibleDelegate;
		}

		public override void Update()
		{
			// No notification is raised while no definition is attached.
			if (Data == null)
				return;

			OnPropertyChanged("IsVisible");
		}

		protected override void OnDispose()
		{
			base.OnDispose();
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
			// The group shows only when the local flag is set and the delegate, given this group,
			// also returns true. The delegate runs on every read, so its result is never cached.
			get { return _isVisible && _isVisibleDelegate.Invoke(this); }
			set
			{
				_isVisible = value;
				OnPropertyChanged("IsVisible");
			}
		}

		public bool IsCollapsed
		{
			get { return _isCollapsed; }
			set
			{
				_isCollapsed = value;
				OnPropertyChanged("IsCollapsed");
			}
		}

		public object GetViewModelFrom(object dataContext)
		{
			return null;
		}
	}
}
