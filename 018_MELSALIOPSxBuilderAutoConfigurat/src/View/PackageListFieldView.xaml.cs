using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View.Helper;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for PackageListFieldView.xaml
    /// </summary>
    public partial class PackageListFieldView : UserControl, INotifyPropertyChanged
    {
        #region Data members

        #region Static designer visibility properties

        /// <summary>
        /// Both flags default to true, so quantity and description show unless a consumer turns
        /// them off. Each change callback raises PropertyChanged for the matching computed
        /// visibility property.
        /// </summary>
        public static readonly DependencyProperty ShowQuantityProperty = DependencyProperty.Register(
            "ShowQuantity", 
            typeof(bool), 
            typeof(PackageListFieldView),
            new UIPropertyMetadata(true, OnShowQuantityPropertyChanged));

        public static readonly DependencyProperty ShowProductDescriptionProperty = DependencyProperty.Register(
            "ShowProductDescription",
            typeof(bool),
            typeof(PackageListFieldView),
            new UIPropertyMetadata(true, OnShowProductDescriptionPropertyChanged));

        #endregion Static designer visibility properties

        #endregion Data members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PackageListFieldView"/> class.
        /// </summary>
        public PackageListFieldView()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Dependency properties

        /// <summary>
        /// Gets or sets a value indicating whether quantity is displayed.
        /// </summary>
        /// <value><c>true</c> if quantity is displayed; otherwise, <c>false</c>.</value>
        public bool ShowQuantity
        {
            get { return (bool)GetValue(ShowQuantityProperty); }
            set { SetValue(ShowQuantityProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the product description is displayed.
        /// </summary>
        /// <value><c>true</c> if the product description is displayed; otherwise, <c>false</c>.</value>
        public bool ShowProductDescription
        {
            get { return (bool)GetValue(ShowProductDescriptionProperty); }
            set { SetValue(ShowProductDescriptionProperty, value); }
        }

        /// <summary>
        /// A dependency property change does not raise INotifyPropertyChanged on its own. Without
        /// this, bindings to ComputedQuantityVisibility would keep showing the old value.
        /// </summary>
        private static void OnShowQuantityPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
        {
            PackageListFieldView view = (PackageListFieldView)dependencyObject;
            // With no handler attached, nothing is bound yet and raising is skipped.
            if (view.PropertyChanged != null)
            {
                view.PropertyChanged(view, new PropertyChangedEventArgs("ComputedQuantityVisibility"));
            }
        }

        /// <summary>
        /// Same pattern as the quantity callback, for ComputedProductDescriptionVisibility.
        /// </summary>
        private static void OnShowProductDescriptionPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
        {
            PackageListFieldView view = (PackageListFieldView)dependencyObject;
            if (view.PropertyChanged != null)
            {
                view.PropertyChanged(view, new PropertyChangedEventArgs("ComputedProductDescriptionVisibility"));
            }
        }

        #endregion Dependency properties

        #region INotifyPropertyChanged interface implementation

        /// <summary>
        /// Raised only for the two computed visibility properties. ShowQuantity and
        /// ShowProductDescription notify through the property system instead.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion INotifyPropertyChanged interface implementation

        #region Public properties

        /// <summary>
        /// Gets the visibility of the various components in the view.
        /// </summary>
        /// <value>The visibility of the various components in the view.</value>
        public Visibility ComputedQuantityVisibility
        {
            get
            {
                // false maps to Collapsed rather than Hidden, so the hidden element takes no
                // layout space.
                return this.ShowQuantity ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public Visibility ComputedProductDescriptionVisibility
        {
            get
            {
                return this.ShowProductDescription ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #endregion Public properties
    }
}
