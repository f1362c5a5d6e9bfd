/*
 * Serializable holder of window size, position and state that raises a change notification on
 * every property set, so a window can bind to it and the values can be saved and restored.
 */
using System;
using System.Windows;
using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Presentation.Shell
{
    [Serializable]
    public class WindowStateSettings : PropertyChangedBase, IWindowStateSettings
    {
        /// <summary>
        /// The setters store any value as given, and these constants are for callers. The defaults
        /// of 1280×800 sit above the minimums of 1024×768.
        /// </summary>
        public const int DefaultHeight = 800;
        public const int DefaultWidth = 1280;
        public const int MinHeight = 768;
        public const int MinWidth = 1024;
        private double height = DefaultHeight;
        private double width = DefaultWidth;
        /// <summary>
        /// Top and Left start at 0 and State at its default, WindowState.Normal.
        /// </summary>
        private double top;
        private double left;
        private WindowState state;

        public double Height
        {
            get { return height; }
            set { height = value; OnPropertyChanged("Height"); }
        }

        public double Width
        {
            get { return width; }
            set { width = value; OnPropertyChanged("Width"); }
        }

        public double Top
        {
            get { return top; }
            set { top = value; OnPropertyChanged("Top"); }
        }

        public double Left
        {
            get { return left; }
            set { left = value; OnPropertyChanged("Left"); }
        }
        
        public WindowState State
        {
            get { return state; }
            set { state = value; OnPropertyChanged("State"); }
        }
    }
}
