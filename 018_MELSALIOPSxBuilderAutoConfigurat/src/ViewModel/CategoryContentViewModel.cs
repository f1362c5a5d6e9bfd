/*
 * View model for one category: it holds field view models, gives each one the field of its name on
 * SetData, and on Update refreshes the fields, raises notifications and calls an optional
 * callback. Its visibility combines a manual flag with whether any field is visible.
 */
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Utilities;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.Model;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    public class CategoryContentViewModel : ViewModelBase<ICategoryConfiguration>
    {
		private UpdateDelegate _updateDelegate;

		private bool _isVisible;

		public IEnumerable<IFieldViewModel> FieldViewModels
		{
			get { return _fieldViewModels; }
		}

		#region Constructors

		public CategoryContentViewModel(ICategoryConfiguration category, UpdateDelegate updateDelegate) : base(category)
		{
			_isVisible = true;
			// The callback may be null; Update then skips it.
			_updateDelegate = updateDelegate;
		}

		#endregion
		#region Public methods

		public override void SetData(ICategoryConfiguration dataModel)
		{
		    foreach (var viewModel in _fieldViewModels)
		    {
		        // Field view models are matched to fields by Name.
		        var fieldData = dataModel.GetField(viewModel.Name);
		        viewModel.SetData(fieldData);
		    }
   			
            OnPropertyChanged("FieldViewModels");
			base.SetData(dataModel);
		}

		protected override void OnDispose()
		{
			base.OnDispose();
		}

		public virtual bool IsVisible
		{
			get
			{
				// Example: with the flag true, fields visible as false and true give true; no
				// fields at all give false, because Any on an empty list is false; with the flag
				// false the result is always false.
				bool anyFieldVisible = FieldViewModels.Any(f =>
				{
					return f.IsVisible;
				});
				if (_isVisible)
					return anyFieldVisible;
				else
					return false;
			}
			set
			{
				_isVisible = value;
				// Only the flag is stored; the getter recomputes from the fields on each read.
				OnPropertyChanged("IsVisible");
			}
		}

		public virtual void AddFieldViewModel(IFieldViewModel field)
		{
			_fieldViewModels.Add(field);
		}

		public virtual void RemoveFieldViewModel(string fieldName)
		{
			// RemoveAll drops every field with that name, unlike the single-instance removal in
			// AreaViewModel.
			_fieldViewModels.RemoveAll(viewModel => viewModel.Name == fieldName);
		}

		public bool ContainsFieldViewModel(string fieldName)
		{
			return _fieldViewModels.Any(viewModel => viewModel.Name == fieldName);
		}
		#endregion
		#region Fields

		private readonly List<IFieldViewModel> _fieldViewModels = new List<IFieldViewModel>();

		#endregion

		public override void Update()
		{
		    // The base and field updates run before the null check, so fields refresh even without
		    // data; the notifications and the callback need data.
		    base.Update();

		    foreach (var fieldViewModel in _fieldViewModels)
		    {
		        fieldViewModel.Update();
		    }

		    if (Data == null) { return; }

		    OnPropertyChanged("FieldViewModels");
		    OnPropertyChanged("IsVisible");
		    if (_updateDelegate != null)
		    {
		        _updateDelegate();
            }
		}

	}
}
