/*
 * Code-behind for the package segment list field view. Its XAML can use the ShowSegmentHeader
 * flag, which starts false, to decide whether a segment header appears.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for PackageSegmentListFieldView.xaml
    /// </summary>
    public partial class PackageSegmentListFieldView : UserControl
    {
        public bool ShowSegmentHeader
        {
            get { return (bool)GetValue(ShowSegmentHeaderProperty); }
            set { SetValue(ShowSegmentHeaderProperty, value); }
        }

        /// <summary>
        /// The default false keeps the header hidden until a binding or setter turns it on.
        /// </summary>
        public static readonly DependencyProperty ShowSegmentHeaderProperty = DependencyProperty.Register(
            "ShowSegmentHeader",
            typeof(bool),
            typeof(PackageSegmentListFieldView),
            new UIPropertyMetadata(false));

        public PackageSegmentListFieldView()
        {
            InitializeComponent();
        }

    }
}
