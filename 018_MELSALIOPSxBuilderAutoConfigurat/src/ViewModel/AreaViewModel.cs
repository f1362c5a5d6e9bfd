/*
 * View model for one configured area: it wraps an IAreaConfiguration, owns a list of
 * CategoryContentViewModel children, and exposes display names, statistics and a linked
 * ConfigurationViewModel to bindings. SetData gives each child the category with the same name
 * before storing the area itself. Update refreshes the children, reads the name field again,
 * fetches this area's statistics from the current control unit of the ConfigurationBuilder
 * singleton, and then raises change notifications.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.Utilities;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
	public class AreaViewModel : ViewModelBase<IAreaConfiguration>
	{
		#region Constructors

		public AreaViewModel(IAreaConfiguration model): base(model)
		{
			// The child list is still empty at this point, so this call only reaches base.SetData;
			// children added later get their categories on the next SetData.
			SetData(model);
		}

		/// <summary>
		/// Null until an Update finds a statistics entry for this area's Id.
		/// </summary>
		public IAreaStatistics AreaStatistics
		{
			get
			{
				return _areaStatistics;
			}
		}
		#endregion
		#region Public methods

		public IEnumerable<CategoryContentViewModel> CategoryContentViewModels
		{
			get { return _categoryContentViewModels; }
		}

		public ConfigurationViewModel ConfigurationViewModel
		{
			get
			{
				return _areaConfigurationViewModel;
			}
			set
			{
				_areaConfigurationViewModel = value;
				OnPropertyChanged("ConfigurationViewModel");
			}
		}

		/// <summary>
		/// Update must have run with data first, since only Update assigns _areaNameField.
		/// </summary>
		public string AreaDisplayName
		{
			get
			{
				return _areaNameField.Value;
			}
			set
			{
				_areaNameField.Value = value;
				OnPropertyChanged("AreaDisplayName");
			}
		}

		public string AreaTypeDisplayName
		{
			get
			{
				// Comes from the configuration's own Name, not from the editable Name field that
				// AreaDisplayName reads and writes.
				return Data.Name;
			}
		}

		public override void Update()
		{
			// Children refresh before the null check, so they update even when this area has no
			// data.
			_categoryContentViewModels.ForEach(viewModel => viewModel.Update());

			if (Data == null) { return; }

			// The as cast gives null when the Name field is not an IStringField, and the display
			// name then cannot be read.
			_areaNameField = Data.GetCategory("Name").GetField("Name") as IStringField;

			// Statistics are fetched only when a current control unit with statistics exists;
			// otherwise the previous value stays and no AreaStatistics notification is raised.
			if (MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit != null && MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit.Statistics != null)
			{
				// TryGetValue writes null into the field when the Id is missing, so statistics
				// from an earlier area are cleared, not kept.
				MELSALIO.PSxBuilder.ConfigurationBuilder.ConfigurationBuilder.Instance.CurrentControlUnit.Statistics.AreaStatistics.TryGetValue(Data.Id,
				                                                                                       out _areaStatistics);
				OnPropertyChanged("AreaStatistics");
			}

			// These notifications go out after all state is refreshed, so bindings read the new
			// values.
			OnPropertyChanged("CategoryContentViewModels");
			OnPropertyChanged("ConfigurationViewModel");
			OnPropertyChanged("AreaDisplayName");
		}

		public override void SetData(IAreaConfiguration dataModel)
		{
			foreach (var categoryContentViewModel in _categoryContentViewModels)
			{
				// Children are matched to categories by name, and whatever GetCategory returns for
				// a name is passed on unchanged.
				var categoryData = dataModel.GetCategory(categoryContentViewModel.Data.Name);
			    categoryContentViewModel.SetData(categoryData);
			}
			
            // The area is stored last, after every child has its category.
            base.SetData(dataModel);
		}
		#endregion
		#region Private methods

		/// <summary>
		/// Duplicates are not checked; a second child with the same category name makes
		/// GetCategoryContentViewModels throw.
		/// </summary>
		public void AddContentViewModel(CategoryContentViewModel categoryContentViewModel)
		{
			_categoryContentViewModels.Add(categoryContentViewModel);
		}

		/// <summary>
		/// List.Remove drops only the first equal instance and does nothing if the child is absent.
		/// </summary>
		public void RemoveContentViewModel(CategoryContentViewModel categoryContentViewModel)
		{
			_categoryContentViewModels.Remove(categoryContentViewModel);
		}

		/// <summary>
		/// SingleOrDefault returns null when no child has that category name and throws when two
		/// children share it.
		/// </summary>
		public CategoryContentViewModel GetCategoryContentViewModels(string categoryName)
		{
			return _categoryContentViewModels.SingleOrDefault(item => item.Data.Name == categoryName);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		#endregion
		#region Fields
		private readonly List<CategoryContentViewModel> _categoryContentViewModels = new List<CategoryContentViewModel>();
		private IStringField _areaNameField;
		private ConfigurationViewModel _areaConfigurationViewModel;
		private ICommand _requestConfigurationCommand;
		private bool _areaConfigurationRequested;
		private IAreaStatistics _areaStatistics;

		#endregion
	}
}
