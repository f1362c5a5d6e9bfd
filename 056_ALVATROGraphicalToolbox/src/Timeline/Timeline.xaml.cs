namespace ALVATRO.GraphicalToolbox.Timeline
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for Timeline.xaml
    /// </summary>
    public partial class Timeline : UserControl
    {
        /// <summary>
        /// The start drag point.
        /// </summary>
        private Point startDragPoint;

        /// <summary>
        /// The virtual X start position.
        /// </summary>
        private double virtualXStartPosition;

        /// <summary>
        /// The start Y position.
        /// </summary>
        private double startYPosition;

        /// <summary>
        /// The current drag point.
        /// </summary>
        private Point currentDragPoint;

        /// <summary>
        /// Indicates whether it is dragging.
        /// </summary>
        private bool dragging;
        
        /// <summary>
        /// The TimeLine view model.
        /// </summary>
        private TimelineViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the Timeline class.
        /// </summary>
        public Timeline()
        {
            InitializeComponent();
            this.DataContextChanged += this.TimeLine_DataContextChanged;
        }

        /// <summary>
        /// Attach the view model when the data context changes.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        public void TimeLine_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The slider is reset before the controller is read, so a new view model always starts
            // at the scale given by the slider minimum.
            this.slider.Value = this.slider.Minimum;
            this.viewModel = this.DataContext as TimelineViewModel;
            if (this.viewModel != null)
            {
                // Hands the view's controls to the view model so it can draw and position them
                // itself; it has no other route to these elements.
                this.viewModel.Canvas = this.canvas;
                this.viewModel.HorizontalScrollBar = this.scrolBarHorizontal;
                this.viewModel.VerticalScrollBar = this.scrolBarVertical;
                this.viewModel.Border = this.sliderBack;
                // A higher slider value gives a smaller Scale. The 0.001 offset keeps Scale above
                // zero when the slider is at 1, for example 1.001 - 1 = 0.001.
                this.viewModel.Scale = 1.001 - this.slider.Value;
            }
        }
        
        /// <summary>
        /// Redraw the <see cref="Timeline"/> when the control is resized.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Size changes can arrive before a TimelineViewModel is set as the data context.
            if (this.viewModel != null)
            {
                this.viewModel.Redraw();
            }
        }

        /// <summary>
        /// Update the value when the control scrolls.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        private void ScrolBarValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.viewModel != null)
            {
                this.viewModel.XPosition = this.scrolBarHorizontal.Value;
            }
        }

        /// <summary>
        /// Update the value when the control scrolls.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        private void SliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.viewModel != null)
            {
                this.viewModel.Scale = 1.001 - this.slider.Value;
            }
        }
        
        /// <summary>
        /// Redraw the <see cref="Timeline"/> uset it Dispayed.
        /// </summary>
        public void Redraw()
        {
            if (this.viewModel != null)
            {
                this.viewModel.Redraw();
            }
        }

        /// <summary>
        /// Calculate the X and Y positions using the moving informations.
        /// </summary>
        private void CalculateDrag()
        {
            if ((this.viewModel != null) && (this.viewModel.InnerCanvas != null))
            {
                // Both points are truncated to int before subtracting, so the Y offset moves in
                // whole pixels.
                int diffY = (int)this.startDragPoint.Y - (int)this.currentDragPoint.Y;
                int newYScroll = (int)this.startYPosition - diffY;
                // Maps the dragged offset onto the vertical scroll bar value, using the space
                // beyond the visible inner canvas height as the scrollable range. If YSpaceSize
                // equals InnerCanvas.ActualHeight the divisor is zero, so the vertical scroll bar
                // keeps its value.
                double yPosition = ((-1.0 * this.viewModel.YSpaceSize) * (newYScroll - (this.viewModel.YSpaceSize - this.viewModel.InnerCanvas.ActualHeight))) / (this.viewModel.YSpaceSize - this.viewModel.InnerCanvas.ActualHeight);
                if (!double.IsNaN(yPosition) && !double.IsInfinity(yPosition))
                {
                    this.scrolBarVertical.Value = yPosition;
                }
                // Screen pixels moved since the drag began are converted to virtual units and
                // subtracted from the virtual X captured at drag start, so dragging right moves
                // the view left.
                double xPosition = this.virtualXStartPosition - this.viewModel.ToVirtual(this.currentDragPoint.X - this.startDragPoint.X);
                // At scale 1.0 the divisor below is zero, so the horizontal scroll bar keeps its
                // value.
                if (this.viewModel.Scale != 1.0)
                {
                    this.scrolBarHorizontal.Value = xPosition / (1.0 - this.viewModel.Scale);
                }

                this.viewModel.Redraw();
            }
        }

        /// <summary>
        /// Start the moving at the mouse position when the <see cref="Timeline"/> is moved by the user.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.viewModel != null)
            {
                // The drag ends only when a move event sees the button released; no mouse-up
                // handler is used.
                if (e.LeftButton == MouseButtonState.Released)
                {
                    this.dragging = false;
                }
                else if (!this.dragging && !this.sliderBack.IsMouseOver)
                {
                    // Positions are taken relative to the window (GetPosition(null)), so the start
                    // and current points share one coordinate space even if the canvas moves
                    // during the drag.
                    this.startDragPoint = e.GetPosition(null);
                    this.virtualXStartPosition = this.viewModel.VirtualXPosition;
                    this.startYPosition = this.viewModel.RealYOffset;
                    this.dragging = true;
                }

                if (this.dragging)
                {
                    this.currentDragPoint = e.GetPosition(null);
                    this.CalculateDrag();
                }
            }
        }

        /// <summary>
        /// Update the Y position.
        /// </summary>
        /// <param name="sender">The event sender object.</param>
        /// <param name="e">The event params.</param>
        private void ScrolBarVerticalValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (this.viewModel != null)
            {
                // The scroll value is truncated to a whole pixel.
                this.viewModel.PositionY = (int)this.scrolBarVertical.Value;
            }
        }
    }
}
