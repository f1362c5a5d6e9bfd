/*
 * Holds one timeline event: its time, its text template and color, and whether its text box is
 * open. It also keeps its stacking level, its position as a fraction of the time span, and its
 * pixel position, plus the WPF shapes that draw it, which are reused across redraws.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace ALVATRO.GraphicalToolbox.Timeline
{
    public class TimelineInternalEvent : IComparable
    {
        public Border Border { get; set; }
        public Polygon Polygon { get; set; }
        public Line Line { get; set; }
        public double RealX { get; set; }
        public int RealY { get; set; }
        private int level;
        public int Level { get { return level; } set { level = value; } }

        private Color color;
        public Color Color { get { return color; } set { color = value; } }

        private DateTime dateTime;
        public DateTime DateTime { get { return dateTime; } set { dateTime = value; } }

        private double x;
        public double X { get { return x; } set { x = value; } }

        private string text;
        public string Text { get { return text; } set { text = value; } }

        private bool showToolTip;
        public bool ShowToolTip { get { return showToolTip; } set { showToolTip = value; } }

        #region IComparable Members

        /// <summary>
        /// Compares the other event's time with this one's, so List.Sort puts later events first. A
        /// null or non-event argument ends in a NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return (obj as TimelineInternalEvent).DateTime.CompareTo(DateTime);
        }

        #endregion
    }
}
