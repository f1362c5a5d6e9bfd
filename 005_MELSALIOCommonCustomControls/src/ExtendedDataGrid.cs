/*
 * Extends DataGrid so it can add one read-only column for each element of DynamicColumnSource,
 * built from the templates in DynamicColumnDefinition. Collection-change notifications from the
 * source keep these columns in step. If the source arrives before the definition,
 * _columnSynchronizationNeeded defers building the columns until the definition is set. Each
 * ExtendedDataGridColumn keeps its source element. For every row it asks the definition to fetch
 * the cell's data from the row item, passing that element, and shows the result in a
 * ContentPresenter. The grid also raises PropertyChanged for its computed display flags when rows
 * or dynamic columns change. When the current cell changes, it moves keyboard focus into the
 * control inside that cell.
 */
using System.Windows.Markup;
using System.Collections.ObjectModel;

namespace MELSALIO.Common.CustomControls
{
    using System;
    using System.Collections;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using MELSALIO.Common.CustomControls.Helpers;

    public class ExtendedDataGrid : DataGrid, INotifyPropertyChanged
    {
        public static readonly DependencyProperty EnableRowCollapsingProperty =
            DependencyProperty.Register("EnableRowCollapsing",
                                        typeof (bool),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(true,
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty DynamicColumnSourceProperty =
            DependencyProperty.Register("DynamicColumnSource",
                                        typeof (object),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnDynamicColumnSourcePropertyChanged));

        public static readonly DependencyProperty DynamicColumnDefinitionProperty =
            DependencyProperty.Register("DynamicColumnDefinition",
                                        typeof (DynamicColumnDefinition),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnDynamicColumnDefinitionPropertyChanged));

        /// <summary>
        /// Any change is also announced through PropertyChanged, so bindings to the property name
        /// are refreshed.
        /// </summary>
        public static readonly DependencyProperty AlternativeTextProperty =
            DependencyProperty.Register("AlternativeText",
                                        typeof (string),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata("No control unit was created",
                                                                      FrameworkPropertyMetadataOptions.AffectsRender, OnAlternativeTextPropertyChanged));

        public static readonly DependencyProperty ShowCellBordersProperty =
            DependencyProperty.Register("ShowCellBorders",
                                        typeof (bool),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(true,
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ShowRowBordersProperty =
            DependencyProperty.Register("ShowRowBorders",
                                        typeof (bool),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(true,
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty ShowSelectionProperty =
            DependencyProperty.Register("ShowSelection",
                                        typeof (bool),
                                        typeof (ExtendedDataGrid),
                                        new FrameworkPropertyMetadata(true,
                                                                      FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Set when an observable source arrives while no definition exists; cleared once the
        /// definition has built the columns.
        /// </summary>
        private bool _columnSynchronizationNeeded;
        /// <summary>
        /// The source currently subscribed to. A value that does not raise collection-change
        /// notifications is never stored here.
        /// </summary>
        private INotifyCollectionChanged _observableColumnSourceCollection;

        public event PropertyChangedEventHandler PropertyChanged;

        
        /// <summary>
        /// Walks from the current row's container to its cells presenter, then to the cell at the
        /// current column's index. It focuses the inner control only when the cell holds exactly
        /// one ContentPresenter containing exactly one Control. This way a template holding a
        /// single text box gets focus as soon as its cell becomes current.
        /// </summary>
        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);

            // row is null when the current cell's row has not been generated, and nothing is
            // focused then.
            var row = (DataGridRow) ItemContainerGenerator.ContainerFromItem(CurrentCell.Item);
            // IndexOf returns -1 when there is no current column, which ends the method.
            int columnIndex = Columns.IndexOf(CurrentCell.Column);
            if (columnIndex < 0 || row == null)
                return;
            var presenters = ControlHelper.FindChildren<DataGridCellsPresenter>(row);
            if (presenters.Count == 0)
                return;
            var presenter = presenters[0];

            var cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
            var list = ControlHelper.FindChildren<ContentPresenter>(cell);
            if (list.Count != 1)
                return;

            var controls = ControlHelper.FindChildren<Control>(list[0]);
            if (controls.Count == 1)
                controls[0].Focus();
        }

        /// <summary>
        /// Without a definition no column is created, so elements added then get no column.
        /// </summary>
        private void AddDynamicColumnFrom(object item)
        {
            if (DynamicColumnDefinition == null)
                return;
            var column = new ExtendedDataGridColumn(item);
            // The element itself is the header content, passed to HeaderTemplate; it is left unset
            // when headers are hidden.
            if (HeadersVisibility != DataGridHeadersVisibility.None)
                column.Header = item;
            column.IsReadOnly = true;
            // Only an absolute or star grid width is copied. For example, a ColumnWidth of 100
            // gives 100, while SizeToHeader or Auto gives Auto.
            if (ColumnWidth.IsAbsolute || ColumnWidth.IsStar)
                column.Width = ColumnWidth;
            else
                column.Width = new DataGridLength(1, DataGridLengthUnitType.Auto);
            column.HeaderTemplate = DynamicColumnDefinition.HeaderTemplate;
            column.CellTemplate = DynamicColumnDefinition.CellTemplate;
            column.CellEditingTemplate = DynamicColumnDefinition.CellEditingTemplate;
            // The new column is appended at the end, whatever position the element has in the
            // source.
            Columns.Add(column);
        }

        private void RemoveDynamicColumnFrom(object item)
        {
            // No column may exist for this item, for example if it was added before a definition
            // was set; when it appears twice in the source, one of its columns is removed.
            ExtendedDataGridColumn column =
                Columns.OfType<ExtendedDataGridColumn>().FirstOrDefault(col => col.DataContext == item);
            if (column == null)
                return;
            Columns.Remove(column);
            // Disposing clears the bindings on every cell the column generated.
            column.Dispose();
        }

        private void RemoveAllDynamicColumns()
        {
            // The columns are copied first because removing from Columns while enumerating it
            // would throw. Columns of other types stay.
            ExtendedDataGridColumn[] columns =
                Columns.OfType<ExtendedDataGridColumn>().ToArray();
            foreach (ExtendedDataGridColumn column in columns)
            {
                Columns.Remove(column);
                column.Dispose();
            }
        }

        private void OnDynamicColumnCollectionChanged(object sender,
                                                      NotifyCollectionChangedEventArgs argument)
        {
            // Only Add, Reset and Remove are handled; Replace and Move leave the columns
            // unchanged.
            switch (argument.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (object element in
                        argument.NewItems)
                        AddDynamicColumnFrom(element);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RemoveAllDynamicColumns();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (object element in argument.OldItems)
                        RemoveDynamicColumnFrom(element);
                    break;
            }

            // The three computed flags depend on the source's count, so bound views re-read them
            // after every change.
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldDisplayAlternativeText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldDisplayColumnHeader"));
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldAllowSelection"));
        }

        /// <summary>
        /// A new value without collection-change notifications, including null, returns at once and
        /// keeps the previous subscription and columns.
        /// </summary>
        private void NotifyDynamicColumnSourcePropertyChanged(
            DependencyPropertyChangedEventArgs argument)
        {
            var collection = argument.NewValue as INotifyCollectionChanged;
            if (collection == null)
                return;

            // The old source is unsubscribed and its columns are removed before the new one is
            // attached, so columns never come from two sources.
            if (_observableColumnSourceCollection != null)
            {
                _observableColumnSourceCollection.CollectionChanged -=
                    OnDynamicColumnCollectionChanged;
                RemoveAllDynamicColumns();
            }

            _observableColumnSourceCollection = (INotifyCollectionChanged) argument.NewValue;
            _observableColumnSourceCollection.CollectionChanged +=
                OnDynamicColumnCollectionChanged;
            if (DynamicColumnDefinition != null)
            {
                // The source must also be enumerable; every existing element gets a column now.
                foreach (object element in (IEnumerable) argument.NewValue)
                {
                    AddDynamicColumnFrom(element);
                }
            }
            else
                _columnSynchronizationNeeded = true;
        }

        /// <summary>
        /// Setting the definition to null changes nothing. A new definition does not rebuild
        /// columns already made with the previous one.
        /// </summary>
        private void NotifyDynamicColumnDefinitionPropertyChanged(
            DependencyPropertyChangedEventArgs argument)
        {
            var columnDefinition = argument.NewValue as DynamicColumnDefinition;
            if (columnDefinition == null)
                return;
            columnDefinition.NotifyParentDataGridAttached(this);
            if (!_columnSynchronizationNeeded)
                return;
            // Runs only when an observable source was stored earlier without a definition, so
            // DynamicColumnSource is that enumerable source.
            foreach (object element in
                (IEnumerable) DynamicColumnSource)
                AddDynamicColumnFrom(element);
            _columnSynchronizationNeeded = false;
        }

        private void NotifyAlternativeTextPropertyChanged(
            DependencyPropertyChangedEventArgs argument)
        {
            if (PropertyChanged != null)
                PropertyChanged(this,
                                new PropertyChangedEventArgs("AlternativeText"));
        }

        #region DependencyProperty Getter / Setter

        public bool ShowSelection
        {
            get { return (bool) GetValue(ShowSelectionProperty); }
            set { SetValue(ShowSelectionProperty, value); }
        }

        public bool ShowRowBorders
        {
            get { return (bool) GetValue(ShowRowBordersProperty); }
            set { SetValue(ShowRowBordersProperty, value); }
        }

        public bool ShowCellBorders
        {
            get { return (bool) GetValue(ShowCellBordersProperty); }
            set { SetValue(ShowCellBordersProperty, value); }
        }

        public string AlternativeText
        {
            get { return (string) GetValue(AlternativeTextProperty); }
            set { SetValue(AlternativeTextProperty, value); }
        }

        /// <summary>
        /// The row count feeds the computed flags, so they are announced again after every item
        /// change.
        /// </summary>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldDisplayAlternativeText"));
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldDisplayColumnHeader"));
            PropertyChanged(this, new PropertyChangedEventArgs("ShouldAllowSelection"));
        }

        /// <summary>
        /// Without a dynamic source, true when there are no rows. With one, true only when the
        /// subscribed source is a collection with zero elements. Example: an empty source and 5
        /// rows give true, and 2 elements with 0 rows give false.
        /// </summary>
        public bool ShouldDisplayAlternativeText
        {
            get
            {
                if (DynamicColumnSource == null)
                    return Items.Count == 0;
                var collection = _observableColumnSourceCollection as ICollection;
                return collection != null && collection.Count == 0;
            }
        }

        /// <summary>
        /// False whenever headers are hidden. Otherwise true when the dynamic source has elements,
        /// or else when there is at least one row.
        /// </summary>
        public bool ShouldDisplayColumnHeader
        {
            get
            {
                if (HeadersVisibility == DataGridHeadersVisibility.None)
                    return false;

                var collection = _observableColumnSourceCollection as ICollection;
                if (collection != null && DynamicColumnSource != null && collection.Count != 0) return true;
                return Items.Count != 0;
            }
        }

        public bool EnableRowCollapsing
        {
            get { return (bool) GetValue(EnableRowCollapsingProperty); }
            set { SetValue(EnableRowCollapsingProperty, value); }
        }

        public object DynamicColumnSource
        {
            get { return GetValue(DynamicColumnSourceProperty); }
            set { SetValue(DynamicColumnSourceProperty, value); }
        }

        public DynamicColumnDefinition DynamicColumnDefinition
        {
            get { return (DynamicColumnDefinition) GetValue(DynamicColumnDefinitionProperty); }
            set { SetValue(DynamicColumnDefinitionProperty, value); }
        }

        #endregion

        private static void OnAlternativeTextPropertyChanged(DependencyObject dependencyObject,
                                                             DependencyPropertyChangedEventArgs argument)
        {
            ((ExtendedDataGrid) dependencyObject).NotifyAlternativeTextPropertyChanged(
                argument);
        }

        private static void OnDynamicColumnSourcePropertyChanged(DependencyObject dependencyObject,
                                                                 DependencyPropertyChangedEventArgs argument)
        {
            ((ExtendedDataGrid) dependencyObject).NotifyDynamicColumnSourcePropertyChanged(
                argument);
        }

        private static void OnDynamicColumnDefinitionPropertyChanged(
            DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
        {
            ((ExtendedDataGrid) dependencyObject).NotifyDynamicColumnDefinitionPropertyChanged(
                argument);
        }
    }

    /// <summary>
    /// A template column tied to one source element. The parameterless constructor leaves no
    /// element, and then each cell shows its row item directly.
    /// </summary>
    public class ExtendedDataGridColumn : DataGridTemplateColumn, IDisposable
    {
        /// <summary>
        /// Records every presenter this column creates, so Dispose can release their bindings; it
        /// grows with each generated cell.
        /// </summary>
        private readonly Collection<ContentPresenter> _generatedPresenterList =
            new Collection<ContentPresenter>();

        private ExtendedDataGrid _parentGrid;
        private object _dataContext;

        /// <summary>
        /// The element whose column this is, also matched by reference in RemoveDynamicColumnFrom.
        /// </summary>
        public ExtendedDataGridColumn(object dataContext) {_dataContext = dataContext;}
        public ExtendedDataGridColumn(){}

        public object DataContext { get { return _dataContext; } }

        public ContentPresenter GeneratePresenter(object dataItem)
        {
            if (_dataContext != null)
            {
                // The owning grid is read on the first generated cell and kept; the cast requires
                // the owner to be an ExtendedDataGrid.
                if (_parentGrid == null) _parentGrid = (ExtendedDataGrid)DataGridOwner;
                // Example: for element "Q1" and a row item with GetRelativeValue, the cell shows
                // item.GetRelativeValue("Q1"). This call needs the grid's DynamicColumnDefinition
                // to be set.
                var mdataItem = _parentGrid.DynamicColumnDefinition.GetDataContextFromItem(dataItem, _dataContext);
                // With no data the cell gets no element and stays empty.
                if (mdataItem == null) return null;
                dataItem = mdataItem;
            }

            
            var uiElement = new ContentPresenter();
            if (CellTemplate != null)
                uiElement.ContentTemplate = CellTemplate;

            // With no path, the binding yields the object itself. IsAsync fetches it
            // asynchronously, so the content can arrive after the cell appears.
            var binding = new Binding() { IsAsync = true, Source = dataItem };
            
            uiElement.SetBinding(ContentPresenter.ContentProperty, binding);

            if (!_generatedPresenterList.Contains(uiElement))
                _generatedPresenterList.Add(uiElement);
            return uiElement;
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return GeneratePresenter(dataItem);

        }

        /// <summary>
        /// Editing cells are built the same way as display cells, with CellTemplate.
        /// </summary>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GeneratePresenter(dataItem);
        }

        /// <summary>
        /// Releases every generated presenter's binding and content, then the column's own bindings
        /// and references. It is called after the column is removed from the grid; afterwards its
        /// DataContext is null.
        /// </summary>
        public void Dispose()
        {
            foreach (ContentPresenter contentPresenter in _generatedPresenterList)
            {
                BindingOperations.ClearAllBindings(contentPresenter);
                contentPresenter.Content = null;
            }

            _generatedPresenterList.Clear();
            BindingOperations.ClearAllBindings(this);
            _parentGrid = null;
            _dataContext = null;
        }
    }
}
