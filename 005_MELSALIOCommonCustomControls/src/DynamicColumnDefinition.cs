/*
 * Tells the extended grid how to build each dynamic column: the header, cell and editing
 * templates, and the name of the member that fetches a cell's data from a row item. For each cell
 * the grid calls GetDataContextFromItem with the row item and the column's source element. That
 * call looks up a public instance method with that name on the row item's type and calls it with
 * the element as its only argument. If there is no such method, it reads a public property with
 * that name instead and ignores the element. The grid calls NotifyParentDataGridAttached when this
 * definition is assigned to it.
 */
namespace MELSALIO.Common.CustomControls
{
    using System;
    using System.Reflection;
    using System.Windows;

    public class DynamicColumnDefinition : UIElement
    {
        /// <summary>
        /// The member used when DataProviderMember is not set.
        /// </summary>
        public const string DEFAULT_DATA_PROVIDER_METHOD_NAME = "GetRelativeValue";

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate",
                                        typeof (DataTemplate),
                                        typeof (DynamicColumnDefinition),
                                        new FrameworkPropertyMetadata(null, HeaderTemplatePropertyChanged));

        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate",
                                        typeof (DataTemplate),
                                        typeof (DynamicColumnDefinition),
                                        new FrameworkPropertyMetadata(null, CellTemplatePropertyChanged));

        public static readonly DependencyProperty CellEditingTemplateProperty =
            DependencyProperty.Register("CellEditingTemplate",
                                        typeof (DataTemplate),
                                        typeof (DynamicColumnDefinition),
                                        new FrameworkPropertyMetadata(null, CellEditingTemplatePropertyChanged));

        /// <summary>
        /// Names either a public method taking one argument or a public property on the row items.
        /// </summary>
        public static readonly DependencyProperty DataProviderMemberProperty =
            DependencyProperty.Register("DataProviderMember",
                                        typeof (string),
                                        typeof (DynamicColumnDefinition),
                                        new FrameworkPropertyMetadata(DEFAULT_DATA_PROVIDER_METHOD_NAME,
                                                                      OnDataProviderMemberPropertyChanged));

        private ExtendedDataGrid _parentDataGrid;
        private MethodInfo _method;
        /// <summary>
        /// Once found, it is reused by every later call that finds no method and is not looked up
        /// again.
        /// </summary>
        private PropertyInfo _property;

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate) GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate) GetValue(CellTemplateProperty); }
            set { SetValue(CellTemplateProperty, value); }
        }

        public DataTemplate CellEditingTemplate
        {
            get { return (DataTemplate) GetValue(CellEditingTemplateProperty); }
            set { SetValue(CellEditingTemplateProperty, value); }
        }

        public string DataProviderMember
        {
            get { return (string) GetValue(DataProviderMemberProperty); }
            set { SetValue(DataProviderMemberProperty, value); }
        }

        internal void NotifyParentDataGridAttached(ExtendedDataGrid dataGrid)
        {
            _parentDataGrid = dataGrid;
        }

        /// <summary>
        /// Example: with the default name and a row item whose type has a public
        /// GetRelativeValue(object), the result is item.GetRelativeValue(parameter). A null result
        /// makes the column's cell empty.
        /// </summary>
        public object GetDataContextFromItem(object item, object parameter)
        {
            // The method lookup is repeated on each call, using the item's runtime type. Several
            // public overloads with this name make GetMethod throw AmbiguousMatchException.
            _method =
                item.GetType().GetMethod(DataProviderMember,
                                         BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy);
            object value = null;
            if (_method == null)
            {
                if (_property == null)
                {
                    _property = item.GetType().GetProperty(DataProviderMember);
                    if (_property == null)
                    {
                        // Neither a method nor a property by that name exists, so the cell cannot
                        // be filled.
                        throw new InvalidOperationException(string.Format("Cannot find public member [{0}] in type [{1}].",
                                                                          DataProviderMember,
                                                                          item.GetType().Name));
                    }
                }
                value = _property.GetValue(item);
            }
            else
            {
                try
                {
                    // The parameter is passed as the single argument. A method that takes a
                    // different number of arguments fails here and is handled by the catch below.
                    value = _method.Invoke(item, new[] {parameter});
                }
                catch (Exception exception)
                {
                    // A failing method is only written to the console, and the call returns null
                    // instead of throwing.
                    Console.WriteLine("ExtendedDataGrid : Error while executing {0}.{1} : {2}",
                                      _method.DeclaringType.Name,
                                      _method.Name,
                                      exception.Message);
                }
            }
            return value;
        }

        private void NotifyDataProviderPropertyChanged(DependencyPropertyChangedEventArgs argument) {}

        private static void HeaderTemplatePropertyChanged(DependencyObject dependencyObject,
                                                          DependencyPropertyChangedEventArgs argument) {}

        private static void CellTemplatePropertyChanged(DependencyObject dependencyObject,
                                                        DependencyPropertyChangedEventArgs argument) {}

        private static void CellEditingTemplatePropertyChanged(DependencyObject dependencyObject,
                                                               DependencyPropertyChangedEventArgs argument) {}

        private static void OnDataProviderMemberPropertyChanged(DependencyObject dependencyObject,
                                                                DependencyPropertyChangedEventArgs argument)
        {
            ((DynamicColumnDefinition) dependencyObject).NotifyDataProviderPropertyChanged(argument);
        }
    }
}
