using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Product;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Category;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.CategoryContent;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration.Category;
using MELSALIO.PSxBuilder.Interface.Catalog;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel
{
    /// <summary>
    /// The rows of the grid: a field association brings its category group row (when the grid shows several groups)
    /// and its category row, and in each area column of its area type the field's view model, inside the view model
    /// of the field's category.
    /// </summary>
    public partial class ConfigurationViewModel
    {
        /// <summary>
        /// Adds the rows and the field view models of one field association. A row or a field view model that is
        /// already there is kept; given products are allowed on the field (a grid profile).
        /// </summary>
        private void AddFieldViewModel(IFieldAssociation association, bool hasMultipleGroups, IEnumerable<IProduct> allowedProducts = null)
        {
            CategoryGroupViewModel groupViewModel = hasMultipleGroups ? GetOrAddCategoryGroupViewModel(association) : null;
            CategoryViewModel categoryViewModel = GetOrAddCategoryViewModel(association, groupViewModel);
            if (categoryViewModel == null)
            {
                return;
            }

            foreach (AreaViewModel areaViewModel in _areaViewModels.Concat(_hiddenAreaViewModels).Where(area => area.Data.Name == association.Area))
            {
                ICategoryConfiguration category = areaViewModel.Data.GetCategory(association.Category);
                if (category == null)
                {
                    continue;
                }

                CategoryContentViewModel contentViewModel = areaViewModel.GetCategoryContentViewModels(association.Category);
                if (contentViewModel == null)
                {
                    contentViewModel = CreateCategoryContentViewModel(category, categoryViewModel.Update);
                    areaViewModel.AddContentViewModel(contentViewModel);
                }

                IFieldViewModel fieldViewModel = contentViewModel.FieldViewModels.FirstOrDefault(item => item.Name == association.Field);
                if (fieldViewModel == null)
                {
                    IFieldConfigurationModel field = category.GetField(association.Field);
                    if (field == null)
                    {
                        continue;
                    }

                    fieldViewModel = CreateFieldViewModel(field);
                    if (fieldViewModel == null)
                    {
                        continue;
                    }

                    contentViewModel.AddFieldViewModel(fieldViewModel);
                }

                if (allowedProducts != null)
                {
                    fieldViewModel.AllowProducts(allowedProducts);
                }
            }
        }

        private CategoryGroupViewModel GetOrAddCategoryGroupViewModel(IFieldAssociation association)
        {
            CategoryGroupViewModel groupViewModel = _categoryViewModels.OfType<CategoryGroupViewModel>().FirstOrDefault(item => item.Name == association.CategoryGroup);
            if (groupViewModel != null)
            {
                return groupViewModel;
            }

            ICategoryGroupDefinition definition = _catalog.GetCategoryGroupMetaModelFrom(association.CategoryGroup);
            if (definition == null)
            {
                return null;
            }

            groupViewModel = new CategoryGroupViewModel(definition, ToggleRowGroupVisibility, _isGroupVisibleDelegate);
            _categoryViewModels.Add(groupViewModel);
            return groupViewModel;
        }

        private CategoryViewModel GetOrAddCategoryViewModel(IFieldAssociation association, CategoryGroupViewModel groupViewModel)
        {
            CategoryViewModel categoryViewModel = _categoryViewModels.OfType<CategoryViewModel>().FirstOrDefault(item => item.Name == association.Category);
            if (categoryViewModel != null)
            {
                return categoryViewModel;
            }

            ICategoryDefinition definition = _catalog.GetCategoryMetaModelFrom(association.Area, association.Category);
            if (definition == null)
            {
                return null;
            }

            // A category row lies under its group row: the row shows a change of its category, the group row follows.
            UpdateDelegate groupUpdate = groupViewModel == null ? (UpdateDelegate)null : groupViewModel.Update;
            categoryViewModel = new CategoryViewModel(definition, _isCategoryVisibleDelegate, groupUpdate);

            // Rows of a group follow the group row, before the next group row.
            int index = _categoryViewModels.Count;
            if (groupViewModel != null)
            {
                index = _categoryViewModels.IndexOf(groupViewModel) + 1;
                while (index < _categoryViewModels.Count && !(_categoryViewModels[index] is CategoryGroupViewModel))
                {
                    index++;
                }
            }

            _categoryViewModels.Insert(index, categoryViewModel);
            return categoryViewModel;
        }

        /// <summary>
        /// The category's view model by the kind of category: package lists, segment lists and cable lengths have
        /// their own; other categories get the plain one.
        /// </summary>
        private static CategoryContentViewModel CreateCategoryContentViewModel(ICategoryConfiguration category, UpdateDelegate updateDelegate)
        {
            if (category is IAutomaticChannelPackageSegmentListCategoryModel)
                return new AutomaticChannelPackageSegmentListCategoryViewModel((IAutomaticChannelPackageSegmentListCategoryModel)category, updateDelegate);
            if (category is IChannelPackageSegmentListCategoryModel)
                return new ChannelPackageSegmentListCategoryViewModel((IChannelPackageSegmentListCategoryModel)category, updateDelegate);
            if (category is IProductPackageSegmentListCategoryModel)
                return new ProductPackageSegmentListCategoryViewModel((IProductPackageSegmentListCategoryModel)category, updateDelegate);
            if (category is ICableLengthCategory)
                return new CableLengthInterSegmentListCategoryViewModel((ICableLengthCategory)category, updateDelegate);
            if (category is IAutomaticChannelPackageListCategoryModel)
                return new AutomaticChannelPackageListCategoryViewModel((IAutomaticChannelPackageListCategoryModel)category, updateDelegate);
            if (category is IChannelPackageListCategoryModel)
                return new ChannelPackageListCategoryViewModel((IChannelPackageListCategoryModel)category, updateDelegate);
            if (category is IProductPackageListCategoryModel)
                return new ProductPackageListCategoryViewModel((IProductPackageListCategoryModel)category, updateDelegate);

            return new CategoryContentViewModel(category, updateDelegate);
        }

        /// <summary>
        /// The field's view model by the kind of field; a change of the field refreshes the grid. A kind of field that
        /// the grid has no view model for gets none.
        /// </summary>
        private IFieldViewModel CreateFieldViewModel(IFieldConfigurationModel field)
        {
            FieldUpdatedDelegate updated = UpdateItemViewModels;

            if (field is IAutomaticChannelPackageSegmentListField)
                return new AutomaticChannelPackageSegmentListFieldViewModel((IAutomaticChannelPackageSegmentListField)field, updated);
            if (field is IChannelPackageSegmentListField)
                return new ChannelPackageSegmentListFieldViewModel((IChannelPackageSegmentListField)field, updated);
            if (field is IProductPackageSegmentListField)
                return new ProductPackageSegmentListFieldViewModel((IProductPackageSegmentListField)field, updated);
            if (field is ICableSegmentListField)
                return new CableSegmentListFieldViewModel((ICableSegmentListField)field, updated);
            if (field is IChannelPackageListField)
                return new ChannelPackageListFieldViewModel((IChannelPackageListField)field, updated);
            if (field is IProductPackageListField)
                return new ProductPackageListFieldViewModel((IProductPackageListField)field, updated);
            if (field is IProductPackageField)
                return new ProductPackageFieldViewModel((IProductPackageField)field, updated);
            if (field is IStringSelectionField)
                return new StringSelectionFieldViewModel((IStringSelectionField)field, updated);
            if (field is IStringField)
                return new StringFieldViewModel((IStringField)field, updated);
            if (field is IIntegerField)
                return new IntegerFieldViewModel((IIntegerField)field, updated);

            return null;
        }
    }
}
