using MELSALIO.PSxBuilder.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace MELSALIO.PSxBuilder.PlantEdition.Core.WorkItems.Root.Screens.View
{
    /// <summary>
    /// Interaction logic for PlantSummaryView.xaml
    /// </summary>
    public partial class PlantSummaryView : UserControl
    {
        public PlantSummaryView()
        {
            // Loaded is raised again whenever the view is re-added to a visual tree, so Hide runs
            // on every such load, not only the first.
            this.Loaded += new RoutedEventHandler(PlantSummaryView_Loaded);

            InitializeComponent();
        }

        private void PlantSummaryView_Loaded(object sender, RoutedEventArgs e)
        {
            // Only hide the busy indicator after executing all databindings in the visual tree completed.
            // The loaded event is overtaken  by the binding jobs and the hide operation would be executed
            // too early. With help of the dispatcher the "hide method" will be schedulded to the end of the
            // thread message queue. This is including that the "hide method" will be executed after finishing
            // all binding jobs.
            this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Loaded priority ranks below DataBind and Render, so queued binding and
                        // render work runs before this.
                        ProgressService.Instance.Hide();
                    }),
                System.Windows.Threading.DispatcherPriority.Loaded);
        }
    }
}
