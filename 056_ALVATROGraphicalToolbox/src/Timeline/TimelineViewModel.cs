/*
 * Draws a zoomable, scrollable timeline of events on a WPF Canvas and keeps it in step with a
 * model whose property changes it handles. Each event gets an X that is a fraction of the span
 * from DateStart to DateStop; Scale sets the visible fraction and XPosition sets its left edge,
 * and together they map X to pixels. Each Redraw rebuilds the canvas in a fixed order: time axis,
 * stacking levels of open text boxes, vertical scroll offset, connector lines, then markers and
 * boxes. The block flag stops setters reached during a redraw from starting another one, and the
 * shapes stored on each event are reused between redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using ALVATRO.ToolPattern.Controllers;
using System.Windows.Controls.Primitives;
using ALVATRO.ToolPattern.Presentation;
using System.ComponentModel;
using ALVATRO.GraphicalToolbox.Timestamp;
using System.Windows.Input;
using System.Windows.Threading;

namespace ALVATRO.GraphicalToolbox.Timeline
{
    public class TimelineViewModel : ViewModel
    {
        private TimestampResolution selectedTimestampResolution = null;
        /// <summary>
        /// Replaced in the constructor by the model's time zone; used for box texts and axis
        /// labels.
        /// </summary>
        private TimeZoneInfo selectedTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Utc");

        #region Model Properties
        public ITimelineModelView Model { get; private set; }
        #endregion

        #region Properties
        Canvas canvas;
        public Canvas Canvas
        {
            get { return canvas; }
            set { canvas = value; }
        }
        ScrollBar horizontalScrollBar;
        public ScrollBar HorizontalScrollBar { get { return horizontalScrollBar; } set { horizontalScrollBar = value; } }
        ScrollBar verticalScrollBar;
        public ScrollBar VerticalScrollBar { get { return verticalScrollBar; } set { verticalScrollBar = value; } }
        public Border Border { get; set; }
        #endregion

        /// <summary>
        /// Sizes in pixels: a text box is 100 wide and 80 tall, stacked levels sit 20 apart
        /// vertically, and boxes on one level need 10 pixels between them.
        /// </summary>
        int DefaultCellWidth = 100;
        int DefaultCellHeight = 80;
        int SpaceBetweenLevels = 20;
        int SpaceBetweenLevelsHorizontal = 10;
        int maxLevel = 0;
        /// <summary>
        /// Vertical shift added to every box top and line end. At 0, level 0 sits at its normal
        /// place; larger values move the content down to reveal higher levels.
        /// </summary>
        int realYOffset = 0;
        public int RealYOffset { get { return realYOffset; } set { realYOffset = value; } }
        int positionY = 0;
        public int PositionY
        {
            get { return positionY; }
            set
            {
                positionY = value;
                // While a redraw runs, block is set, and RecalculateYSpace calls
                // RecalculateYPosition itself after changing PositionY, so no nested recalculation
                // starts here.
                if (!block)
                    RecalculateYPosition();
            }
        }
        double PositionX = 0;

        List<TimelineInternalEvent> list = null;
        DateTime dateStart;
        DateTime dateStop;
        double timeWidth;
        /// <summary>
        /// Visible fraction of the whole span, kept equal to Scale; 0.5 shows half of the time
        /// between DateStart and DateStop.
        /// </summary>
        double virtualWidth = 0.5;
        public int YSpaceSize { get; set; }
        /// <summary>
        /// Height in pixels that the stacked boxes need, worked out by SetLevels in the current
        /// redraw and compared with YSpaceSize in RecalculateYSpace.
        /// </summary>
        int NewYSpaceSize { get; set; }
        public double VirtualXPosition { get; set; }

        public DateTime DateStop
        {
            get { return dateStop; }
            set { dateStop = value; }
        }
        Dictionary<DateTime, string> eventList;
        public Dictionary<DateTime, string> EventList { set { eventList = value; } }

        public DateTime DateStart
        {
            get { return dateStart; }
            set { dateStart = value;  }
        }

        double scale = 0.5;
        public double Scale
        {
            get { return scale; }
            set
            {
                scale = value;
                RacalculateScale();
            }
        }

        public Canvas InnerCanvas { get; set; }

        public List<TimelineInternalEvent> List
        {
            get { return list; }
            set
            {
                // Setting a list sorts it and computes X from the DateStart and DateStop in effect
                // at that moment; the date change handlers recompute X later.
                list = value;
                CalculateVLocation();
            }
        }

        public double XPosition
        {
            get { return PositionX; }
            set
            {
                PositionX = value;
                RecalculatePosition();
            }
        }

        /// <summary>
        /// Subscribes to the model before copying its time zone and resolution; later changes
        /// arrive through Model_PropertyChanged.
        /// </summary>
        public TimelineViewModel(
            IController controller, 
            ICommandRepository commands,
            ITimelineModelView model)
            : base(controller)
        {
            Initialize();
            Commands = commands;
            Model = model;
            Model.PropertyChanged += Model_PropertyChanged;
            selectedTimeZone = Model.SelectedTimeZone;
            selectedTimestampResolution = Model.SelectedTimestampResolution;
        }

        private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Calls from another thread are re-run synchronously on the Canvas's dispatcher
            // thread, so whenever a Canvas is set, the code below runs on that thread.
            if (Canvas != null && !Canvas.Dispatcher.CheckAccess())
            {
                Canvas.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => Model_PropertyChanged(sender, e)));
                return;
            }
            switch (e.PropertyName)
            {
                case "StartDate":
                    if(Model.StartDate!=null)
                    DateStart = Model.StartDate.DateTime;
                    // X depends on DateStart, so it is recomputed only when a list exists;
                    // CalculateVLocation sorts the list and needs one.
                    if (list != null)
                        CalculateVLocation();
                    InvokeRedraw();
                    break;
                case "EndDate":
                    if(Model.EndDate!=null)
                    DateStop = Model.EndDate.DateTime;
                    if (list != null)
                        CalculateVLocation();
                    InvokeRedraw();
                    break;
                case "TimeLineEvents":
                    // Rebuilds every event from the model as a new object, so all boxes start
                    // closed and old shapes are dropped.
                    RecreateEventList(Model.TimeLineEvents);
                    ReformatAll();
                    InvokeRedraw();
                    break;
                // Box texts contain the formatted time, so a new zone or resolution rewrites them
                // from each event's unchanged Text template.
                case "SelectedTimeZone":
                    selectedTimeZone = Model.SelectedTimeZone;
                    ReformatAll();
                    InvokeRedraw();
                    break;
                case "SelectedTimestampResolution":
                    selectedTimestampResolution = Model.SelectedTimestampResolution;
                    ReformatAll();
                    InvokeRedraw();
                    break;
            }
        }

        /// <summary>
        /// Invoke waits until Redraw has finished on the Canvas's thread; with no Canvas, nothing
        /// is drawn.
        /// </summary>
        private void InvokeRedraw()
        {
            if (Canvas != null)
                Canvas.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(Redraw));
        }

        private void RecreateEventList(IEnumerable<EventLogGrid.EventLogDataItem> eventLogItems)
        {
            List<TimelineInternalEvent> timelineList = new List<TimelineInternalEvent>();
            DateTime parsedDate= new DateTime(100);
            foreach (var item in eventLogItems)
            {
                TimelineInternalEvent internalEvent = new TimelineInternalEvent();
                // The time is read from the presentation string. When TryParse fails it yields
                // DateTime.MinValue, which then still gets the Kind of the item's own timestamp.
                DateTime.TryParse(item.TimeStampPresentation,out parsedDate);
                parsedDate = new DateTime(parsedDate.Ticks, item.TimeStamp.DateTime.Kind); 
                internalEvent.DateTime = parsedDate;
                internalEvent.Text = item.Description;
                internalEvent.Color = item.EventColor ?? Colors.Black;
                timelineList.Add(internalEvent);
            }
            // Assigning through the property sorts the new list and computes X for each event.
            List = timelineList;
        }

        /// <summary>
        /// Turns PositionY into RealYOffset with integer math: YSpaceSize − H −
        /// PositionY·(YSpaceSize − H)/YSpaceSize, where H is the inner canvas height. With
        /// YSpaceSize 600 and H 400, PositionY 600 gives 0 (level 0 in place) and PositionY 0 gives
        /// 200 (content shifted down by the full overflow). Multiplying before dividing keeps the
        /// integer result close. A changed offset calls Redraw, which returns at once while a
        /// redraw is already running.
        /// </summary>
        private void RecalculateYPosition()
        {
            int yoffset = 0;
            if (YSpaceSize != 0)
            {
                yoffset = this.YSpaceSize - (int)InnerCanvas.ActualHeight - this.PositionY * (YSpaceSize - (int)InnerCanvas.ActualHeight) / YSpaceSize;
            }
            else
            {
                yoffset = 0;
            }
            if (yoffset != RealYOffset)
            {
                RealYOffset = yoffset;
                Redraw();
            }
        }

        bool block = false;
        Canvas timeLineCanvas;
        Line timeLineLine;

        /// <summary>
        /// Rebuilds the whole canvas, and the step order below matters. ClearLevels must run before
        /// SetLevels, because stacking compares levels set in this pass. SetLevels yields RealX,
        /// RealY and the needed height, which RecalculateYSpace turns into RealYOffset; lines and
        /// boxes then use all of these. Border is added last, so it lies above everything else.
        /// </summary>
        public void Redraw()
        {
            if (block || Canvas == null)
                return;

            Canvas.Children.Clear();
            Canvas.Background = Brushes.WhiteSmoke;

            // timeWidth stays 0 until CalculateVLocation has run, and is negative when DateStop is
            // before DateStart; in those cases only the cleared background is drawn.
            if (this.timeWidth > 0 && this.virtualWidth > 0)
            {
                block = true;

                // The inner canvas is created once. Sizing it below raises SizeChanged after
                // layout, and that handler redraws with the new ActualWidth and ActualHeight the
                // drawing code reads.
                if (InnerCanvas == null)
                {
                    InnerCanvas = new Canvas() { Background = Brushes.White, ClipToBounds = true };
                    InnerCanvas.SizeChanged += InnerCanvas_SizeChanged;
                }
                // Leaves 75 pixels below the inner canvas: the upper 35 hold the event markers and
                // the lower 40 the time axis strip.
                InnerCanvas.Height = Math.Max(Canvas.ActualHeight - 75, 0);
                InnerCanvas.Width = Canvas.ActualWidth;
                InnerCanvas.Children.Clear();

                Canvas.Children.Add(InnerCanvas);

                // The axis strip and line are kept between redraws and must be re-added, because
                // Children was cleared above.
                if (timeLineCanvas == null)
                {
                    timeLineCanvas = new Canvas() { Background = Brushes.LightGray, Height = 40 };
                }
                if (timeLineLine == null)
                {
                    timeLineLine = new Line() { Stroke = Brushes.Black };
                }

                timeLineCanvas.Width = Canvas.ActualWidth;
                timeLineCanvas.Margin = new Thickness(0, Canvas.ActualHeight - 40, 0, 0);

                timeLineLine.Width = Canvas.ActualWidth;

                timeLineLine.Y1 = Canvas.ActualHeight - 40;
                timeLineLine.Y2 = Canvas.ActualHeight - 40;

                timeLineLine.X1 = 0;
                timeLineLine.X2 = Canvas.ActualWidth;
                
                Canvas.Children.Add(timeLineCanvas);
                Canvas.Children.Add(timeLineLine);

                DrawTimeLine(5);
                ClearLevels();
                SetLevels();
                RecalculateYSpace();
                DrawLines();
                DrawElements();

                Canvas.Children.Add(this.Border);

                SetVerticalScroll();

                block = false;
            }
        }

        void InnerCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Redraw();
        }

        /// <summary>
        /// When the boxes fit, the bar gets a Maximum and Value of 1 and a thumb length of 1.
        /// Otherwise Value follows PositionY on a Maximum of YSpaceSize, and the thumb shows the
        /// visible height as a part of that range.
        /// </summary>
        private void SetVerticalScroll()
        {

            if ((PositionY == 0 && YSpaceSize == 0)
            || YSpaceSize < InnerCanvas.ActualHeight)
            {
                VerticalScrollBar.Maximum = 1;
                VerticalScrollBar.Value = 1;
                SetThumbLength(VerticalScrollBar, 1);
                return;
            }

            VerticalScrollBar.Value = this.PositionY;
            VerticalScrollBar.Maximum = this.YSpaceSize;

            SetThumbLength(VerticalScrollBar, InnerCanvas.ActualHeight);
        }

        /// <summary>
        /// When the stacked boxes are taller than the inner canvas, a change in needed height moves
        /// PositionY by the same amount, so a view scrolled to the bottom stays there. Growing from
        /// 600 to 700 with PositionY 600 gives PositionY 700, and RecalculateYPosition then yields
        /// offset 0 again. When the boxes fit, scrolling is reset to 0.
        /// </summary>
        private void RecalculateYSpace()
        {
            if (NewYSpaceSize > InnerCanvas.ActualHeight)
            {
                if (NewYSpaceSize != YSpaceSize)
                {
                    var difference = NewYSpaceSize - YSpaceSize;
                        PositionY += difference;
                        YSpaceSize = NewYSpaceSize;
                }
            }
            else
            {
                PositionY = 0;
                YSpaceSize = 0;
            }
            RecalculateYPosition();
        }

        /// <summary>
        /// Marks every event as unstacked (level −1) and resets the needed height, so SetLevel sees
        /// only levels assigned in this pass; closed events keep −1.
        /// </summary>
        private void ClearLevels()
        {
            NewYSpaceSize = 0;

            foreach (var element in list)
            {
                element.Level = -1;
            }
        }

        /// <summary>
        /// Applies a new Scale: the visible fraction, the horizontal thumb length and the left edge
        /// all change before the redraw.
        /// </summary>
        public void RacalculateScale()
        {
            virtualWidth = this.Scale;
            SetThumbLength(HorizontalScrollBar, this.Scale);

            RecalculatePosition();
        }

        /// <summary>
        /// WPF sizes the thumb as ViewportSize / (range + ViewportSize) of the track, so
        /// ViewportSize = range·t / (range − t) gives a thumb of t / range. With range 600 and t
        /// 400, ViewportSize is 1200 and the thumb covers 1200/1800 = 400/600. A negative t gives
        /// the smallest thumb, and t at or above the range fills the track.
        /// </summary>
        public void SetThumbLength(System.Windows.Controls.Primitives.ScrollBar s,
            double thumbLength)
        {
            double sRange = s.Maximum - s.Minimum;
            if (thumbLength < 0)
                s.ViewportSize = 0;
            else if (thumbLength >= sRange)
                s.ViewportSize = double.MaxValue;
            else
            {
                s.ViewportSize = (sRange * thumbLength) / (sRange - thumbLength);
            }
        }

        bool DrawTimeLine(int stepLevel)
        {
            // Picks tick spacing by trying ever finer steps: stepLevel 5 to 16 give days halving from
            // 2048, 17 to 19 give 12, 6 and 3 hours, 20 to 24 give 60 down to 3 minutes, 25 to 30
            // give 60 down to 2 seconds. Past 30 it returns false.
            if (stepLevel >= 5 && stepLevel <= 16)
                return DrawDayTimeLine(new TimeSpan(Convert.ToInt32(1024 * 16 / Math.Pow(2, (stepLevel - 2))), 0, 0, 0), stepLevel + 1);
            else if (stepLevel >= 17 && stepLevel <= 19)
                return DrawDayTimeLine(new TimeSpan(0, 24 / Convert.ToInt32(Math.Pow(2, (stepLevel - 16))), 0, 0), stepLevel + 1);
            else if (stepLevel >= 20 && stepLevel <= 24)
                return DrawDayTimeLine(new TimeSpan(0, 0, 120 / Convert.ToInt32(Math.Pow(2, (stepLevel - 19))), 0), stepLevel + 1);
            else if (stepLevel >= 25 && stepLevel <= 30)
                return DrawDayTimeLine(new TimeSpan(0, 0, 0, 60 / Convert.ToInt32(Math.Pow(2, (stepLevel - 25)))), stepLevel + 1);
            else
                return false;
        }

        /// <summary>
        /// Tries the next finer step first and draws only when that one is rejected, so ticks use
        /// the finest step that is still at least 60 pixels apart. Example: 10 visible days on 1000
        /// pixels make a day 100 pixels and 12 hours 50 pixels, so ticks fall one day apart.
        /// </summary>
        bool DrawDayTimeLine(TimeSpan st, int nextStepLevel)
        {
            bool useSeconds = st.TotalMilliseconds < new TimeSpan(1, 0, 0, 0).TotalMilliseconds;
            if (ToVirtual(st) < 60)
            {
                return false;
            }
            if (DrawTimeLine(nextStepLevel))
                return true;
            // Ticks start on a multiple of the step counted from DateStart, at or before the left
            // edge, and run to just past the right edge.
            DateTime time = StartVisibleDate(st);
            DateTime lastDate = time;
            while (time <= StopVisibleDate())
            {
                TimeSpan positionInTime = time - DateStart;
                double milliseconds = positionInTime.TotalMilliseconds;
                double timePosition = milliseconds / timeWidth;
                // True when this tick falls on a different day of the month than the tick before,
                // judged on the unconverted time; the first tick never counts as new.
                bool newDate = lastDate.Day != time.Day;
                // The argument order differs from the parameter order: useSeconds fills drawTime
                // (true below one day) and nextStepLevel > 25 fills useSeconds (true for steps finer than
                // one minute).
                DrawLabel(timePosition, time, useSeconds, nextStepLevel > 25, newDate);
                lastDate = time;
                time = time.Add(st);
            }
            return true;
        }

        /// <summary>
        /// Right edge of the view as a date: (left edge + visible fraction) times the whole span in
        /// milliseconds, rounded down, plus one.
        /// </summary>
        private DateTime StopVisibleDate()
        {
            double visiblePos = (VirtualXPosition + virtualWidth) * timeWidth;
            long ticksPos = Convert.ToInt64(Math.Floor(visiblePos) + 1);
            return DateStart.AddMilliseconds(ticksPos);
        }

        /// <summary>
        /// XPosition 0 shows the start and XPosition 1 puts the right edge at the end of the span.
        /// With Scale 0.5, XPosition 0.5 gives a left edge of 0.25 and shows the fraction 0.25 to
        /// 0.75.
        /// </summary>
        private void RecalculatePosition()
        {
            VirtualXPosition = PositionX * (1 - Scale);
            Redraw();
        }

        /// <summary>
        /// Maps each event's time to a fraction of the span. With DateStart 00:00 and DateStop
        /// 10:00 the span is 36,000,000 ms, so an event at 02:30 gets X 0.25; events outside the
        /// range get X below 0 or above 1. Equal dates use a span of one tick to avoid dividing by
        /// zero. The sort puts later events first, which SetLevel relies on.
        /// </summary>
        void CalculateVLocation()
        {
            TimeSpan tst = DateStop - DateStart;
            if (DateStop == DateStart)
                tst = new TimeSpan(1);
                        
            timeWidth = tst.TotalMilliseconds;

            list.Sort();

            foreach (var entity in list)
            {
                TimeSpan position = entity.DateTime - DateStart;
                double milliseconds = position.TotalMilliseconds;
                entity.X = milliseconds / timeWidth;
            }
        }

        /// <summary>
        /// Draws a connector in the event's color from the bottom of the inner canvas up to the box
        /// top, but only for open boxes whose X lies in the visible fraction.
        /// </summary>
        void DrawLines()
        {
            foreach (TimelineInternalEvent entity in list)
            {
                if (entity.ShowToolTip && entity.X >= VirtualXPosition && entity.X <= VirtualXPosition + virtualWidth)
                {
                    if (entity.Line == null)
                    {
                        Line line = new Line() ;
                        line.Stroke = new SolidColorBrush(entity.Color);
                        entity.Line = line;
                    }

                    entity.Line.Y1 = InnerCanvas.ActualHeight;
                    entity.Line.Y2 = InnerCanvas.ActualHeight - entity.RealY + RealYOffset;
                    entity.Line.X1 = entity.RealX;
                    entity.Line.X2 = entity.RealX;

                    InnerCanvas.Children.Add(entity.Line);
                }
            }
        }

        /// <summary>
        /// Draws events whose position, widened by 60 pixels on each side, overlaps the inner
        /// canvas; with RealX −50 and width 1000, the event is still drawn.
        /// </summary>
        void DrawElements()
        {
            foreach (TimelineInternalEvent entity in list)
            {
                if (entity.RealX + (DefaultCellWidth + SpaceBetweenLevels) / 2 >= 0 &&
                    entity.RealX - (DefaultCellWidth + SpaceBetweenLevels) / 2 <= InnerCanvas.ActualWidth)
                {
                    DrawEvent(entity);

                }
            }
        }

        void ReformatAll()
        {
            if (list == null)
                return;
            foreach (var item in list)
            {
                FormatDateTime(item);
            }
        }

        /// <summary>
        /// The list runs from latest to earliest, so indexes below i hold events further right, and
        /// the scan moves rightwards from the current box. The first open box on the same level
        /// decides: if the current RealX plus 110 passes its RealX, the event rises one level and
        /// the scan restarts. With the current box at 300 and an open box at 380, 410 &gt; 380, so
        /// the event rises; at 420 it stays. A closed event more than 110 pixels to the right ends
        /// the scan, because all later ones lie further right.
        /// </summary>
        private void SetLevel(TimelineInternalEvent[] eventArray, int i, int level)
        {
            TimelineInternalEvent currentEvent = eventArray[i];
            currentEvent.Level = level;
            maxLevel = Math.Max(maxLevel, level);
            for (int j = i - 1; j >= 0; j--)
            {
                TimelineInternalEvent upperEvent = eventArray[j];
                if (upperEvent.ShowToolTip && upperEvent.Level == level)
                {
                    if (currentEvent.RealX + DefaultCellWidth + SpaceBetweenLevelsHorizontal > upperEvent.RealX)
                        SetLevel(eventArray, i, level + 1);
                    break;
                }
                else if (!upperEvent.ShowToolTip)
                {
                    if (currentEvent.RealX + DefaultCellWidth + SpaceBetweenLevelsHorizontal < upperEvent.RealX)
                        break;
                }
            }
        }

        /// <summary>
        /// Converts X to pixels: with X 0.6, left edge 0.25, visible fraction 0.5 and width 1000,
        /// RealX is 0.35·1000/0.5 = 700. RealY is the height of the box top above the inner canvas
        /// bottom: level 0 gives 95, level 1 gives 195, and closed events at −1 get −5. The largest
        /// RealY is the height the boxes need.
        /// </summary>
        void SetLevels()
        {
            var eventArray = list.ToArray();
            for (int i = 0; i < eventArray.Count(); ++i)
            {
                double realX = (eventArray[i].X - VirtualXPosition) * Canvas.ActualWidth / virtualWidth;
                eventArray[i].RealX = realX;
                if (eventArray[i].ShowToolTip)
                    SetLevel(eventArray, i, 0);
                eventArray[i].RealY = eventArray[i].Level * (DefaultCellHeight + SpaceBetweenLevels) + 15 + DefaultCellHeight;
                NewYSpaceSize = Math.Max(eventArray[i].RealY, NewYSpaceSize);
            }

        }

        /// <summary>
        /// Formats from the stored Text template on every call, so repeated calls after a zone or
        /// resolution change do not pile up. With no zone or resolution set, the time uses
        /// DateTime.ToString.
        /// </summary>
        private void FormatDateTime(TimelineInternalEvent timelineEvent)
        {
            string text = timelineEvent.Text;
            string tstime = String.Empty;
            if (selectedTimeZone != null && selectedTimestampResolution != null)
                tstime=TimestampConverter.ConvertToString(timelineEvent.DateTime, selectedTimestampResolution, selectedTimeZone);
            else
                tstime= timelineEvent.DateTime.ToString();

            // Text is used as a format string with the time as argument 0. Text that is not a
            // valid format string is shown as it is.
            try
            {
                text = String.Format(text, tstime);
            }
            catch (FormatException)
            {
            }

            // Events without a box have nothing to update; DrawEvent formats them right after it
            // creates the box.
            if (timelineEvent.Border!=null)
                ((timelineEvent.Border.Child as TextBlock)).Text = text;
        }

        /// <summary>
        /// The marker is a 10-pixel-wide triangle pointing up, in the 35-pixel band between the
        /// inner canvas and the axis; clicking it opens or closes the event's box.
        /// </summary>
        void DrawEvent(TimelineInternalEvent e)
        {
            if (e.Polygon == null)
            {
                Polygon polygon = new Polygon();
                polygon.MouseLeftButtonUp+=MouseLeftButtonUp;
                polygon.Tag = e;
                polygon.Stroke = new SolidColorBrush(Colors.DarkGray);
                polygon.Fill = new SolidColorBrush(e.Color);

                e.Polygon = polygon;
            }
            e.Polygon.Points.Clear();
            e.Polygon.Points.Add(new Point(e.RealX, canvas.ActualHeight - 74));
            e.Polygon.Points.Add(new Point(e.RealX - 5, canvas.ActualHeight - 55));
            e.Polygon.Points.Add(new Point(e.RealX + 5, canvas.ActualHeight - 55));


            Canvas.Children.Add(e.Polygon);

            if (e.ShowToolTip)
            {
                if (e.Border == null)
                {
                    TextBlock element = new TextBlock();
                    element.Margin = new Thickness(2d);
                    element.Width = DefaultCellWidth;
                    element.Height = DefaultCellHeight;
                    Border border = new Border();
                    border.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                    border.BorderThickness = new Thickness(2);
                    border.CornerRadius = new CornerRadius(2);
                    border.Child = element;
                    border.BorderBrush = new SolidColorBrush(e.Color);
                    border.Effect = new System.Windows.Media.Effects.DropShadowEffect();

                    e.Border = border;
                    FormatDateTime(e);
                }
                // postop puts the box top RealY above the inner canvas bottom, shifted by
                // RealYOffset. Height 400, level 0 and offset 0 give 305, so the 80-pixel box ends
                // 15 pixels above the bottom. Boxes scrolled 90 or more pixels above the top are
                // left out.
                double posleft = e.RealX - DefaultCellWidth / 2;
                double postop = InnerCanvas.ActualHeight - e.RealY + RealYOffset;

                if (postop + DefaultCellHeight + SpaceBetweenLevels - 10 > 0)
                {
                    e.Border.Margin = new Thickness(posleft,
                        postop,
                        0, 0);
                    InnerCanvas.Children.Add(e.Border);
                }
            }
        }

        /// <summary>
        /// Tag ties the marker to its event. Toggling ShowToolTip and redrawing opens or closes its
        /// box and connector and restacks all boxes.
        /// </summary>
        void MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var pol = sender as Polygon;
            var itemTag = pol.Tag as TimelineInternalEvent;
            itemTag.ShowToolTip = !itemTag.ShowToolTip;
            Redraw();
        }

        /// <summary>
        /// Converts a duration to pixels at the current zoom: with a 10-hour span, visible fraction
        /// 0.5 and width 1000, one hour is 0.1·1000/0.5 = 200 pixels.
        /// </summary>
        double ToVirtual(TimeSpan ts)
        {
            return ((ts.TotalMilliseconds / timeWidth) * InnerCanvas.ActualWidth / virtualWidth);
        }

        /// <summary>
        /// Maps pixels back to a fraction of the span: 200 pixels at width 1000 and visible
        /// fraction 0.5 give 0.1.
        /// </summary>
        public double ToVirtual(double realX)
        {
            return realX * virtualWidth / InnerCanvas.ActualWidth;
        }

        /// <summary>
        /// Example: DateStart at midnight, a 6-hour step and a left edge 14 hours into the span
        /// give floor(14/6) = 2 steps, so the first tick is at 12:00.
        /// </summary>
        private DateTime StartVisibleDate(TimeSpan st)
        {
            double visiblePos = VirtualXPosition * timeWidth;
            double tstampPos = visiblePos / (st.TotalMilliseconds);
            tstampPos = Math.Floor(tstampPos);
            double val = tstampPos * (st.TotalMilliseconds);
            return DateStart.AddMilliseconds(val);
        }

        /// <summary>
        /// Draws a 5-pixel tick above the axis line, using the same pixel mapping as events. Steps
        /// under a day label the time, with seconds for steps of one minute or less, and add the
        /// date below on a day change; day steps label only the date. Labels use the selected time
        /// zone and the current culture's patterns.
        /// </summary>
        void DrawLabel(double vp, DateTime dateTime, bool drawTime, bool useSeconds, bool firstNewDate)
        {
            DateTime displayTime = new ALVATRO.GraphicalToolbox.Timestamp.LocalTimestamp(dateTime, selectedTimeZone).DateTime;

            double tickX = (vp - VirtualXPosition) * Canvas.ActualWidth / virtualWidth;

            Line line = new Line();
            line.Stroke = Brushes.Black;
            line.Y1 = Canvas.ActualHeight - 40;
            line.Y2 = Canvas.ActualHeight - 45;
            line.X1 = tickX;
            line.X2 = tickX;
            Canvas.Children.Add(line);

            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            if (drawTime)
            {
                Label timelabel = new Label();
                timelabel.Content = useSeconds ? displayTime.ToString(currentCulture.DateTimeFormat.LongTimePattern) : displayTime.ToString(currentCulture.DateTimeFormat.ShortTimePattern);
                timelabel.Margin = new Thickness(tickX - 20, Canvas.ActualHeight - 40, 0, 0);
                Canvas.Children.Add(timelabel);
                if (firstNewDate)
                {
                    timelabel = new Label();
                    timelabel.Content = displayTime.ToString(currentCulture.DateTimeFormat.ShortDatePattern);
                    timelabel.Margin = new Thickness(tickX - 35, Canvas.ActualHeight - 25, 0, 0);
                    Canvas.Children.Add(timelabel);
                }
            }
            else
            {
                Label timelabel = new Label();
                timelabel.Content = displayTime.ToString(currentCulture.DateTimeFormat.ShortDatePattern);
                timelabel.Margin = new Thickness(tickX - 35, Canvas.ActualHeight - 40, 0, 0);
                Canvas.Children.Add(timelabel);
            }
          
        }
    }
}
