/*
 * Code-behind for a segment field view. It has one bindable ShowHeader flag for its XAML, which
 * starts true, so the header shows unless a binding or setter turns it off.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for SegmentFieldView.xaml
    /// </summary>
    public partial class SegmentFieldView : UserControl
    {
        #region Properties

        public bool ShowHeader
        {
            get { return (bool)GetValue(ShowHeaderProperty); }
            set { SetValue(ShowHeaderProperty, value); }
        }

        /// <summary>
        /// The default true means hosts must set the flag to false to hide the header.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty =
            DependencyProperty.Register("ShowHeader", typeof(bool), typeof(SegmentFieldView), new UIPropertyMetadata(true));

        #endregion Properties

        public SegmentFieldView()
        {
            InitializeComponent();
        }
    }
}
