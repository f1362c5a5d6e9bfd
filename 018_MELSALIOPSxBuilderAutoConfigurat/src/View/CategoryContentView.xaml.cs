/*
 * Code-behind for the view that shows a category's content. It exposes one bindable integer,
 * ColumnCount, that the XAML can use to lay out the content. The integer starts at 1, and a change
 * callback is registered for it.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for CategoryContentView.xaml
    /// </summary>
    public partial class CategoryContentView : UserControl
    {

        #region Dependency properties

        /// <summary>
        /// Reads and writes the dependency property, so bindings and the wrapper share one value,
        /// which defaults to 1.
        /// </summary>
        public int ColumnCount
        {
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        public static readonly DependencyProperty ColumnCountProperty =
            DependencyProperty.Register("ColumnCount", typeof(int), typeof(CategoryContentView), new UIPropertyMetadata(1, OnColumnCountPropertyChanged));

        private static void OnColumnCountPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
        {
        }
        #endregion

        #region Constructors


        /// <summary>
        /// Initializes a new instance of the <see cref="CategoryContentView"/> class.
        /// </summary>
        public CategoryContentView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
