/*
 * Extends TextBox so it selects all its text when it gains keyboard focus or is double-clicked. A
 * first click on an unfocused box only focuses it and does not move the caret. Enter pushes the
 * Text binding to its source and drops focus. ComputedText joins Text and ValueUnit with a space,
 * and PropertyChanged announces it whenever either changes. The constructor registers the mouse
 * and focus handlers, and Dispose removes them.
 */
using System.Windows.Media;

namespace MELSALIO.Common.CustomControls
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    public class ExtendedTextBox : TextBox, INotifyPropertyChanged, IDisposable
    {
        public static readonly DependencyProperty ValueUnitProperty =
            DependencyProperty.Register("ValueUnit",
                                        typeof (string),
                                        typeof (ExtendedTextBox),
                                        new UIPropertyMetadata(string.Empty,
                                                               ValueUnitPropertyChanged));

        public event PropertyChangedEventHandler PropertyChanged;

        public static void ValueUnitPropertyChanged(DependencyObject dependencyObject,
                                                    DependencyPropertyChangedEventArgs argument)
        {
            ((ExtendedTextBox) dependencyObject).NotifyValueUnitChanged(argument);
        }

        private void NotifyValueUnitChanged(DependencyPropertyChangedEventArgs argument)
        {
            if (PropertyChanged != null)
                RaisePropertyChanged("ComputedText");
        }

        public ExtendedTextBox()
        {
            // The true flag makes these handlers run even after the TextBox's own handling has
            // marked the event handled.
            AddHandler(PreviewMouseLeftButtonDownEvent,
                       new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // Keys other than Return pass straight to the base handler.
            if (e.Key != Key.Return)
            {
                base.OnPreviewKeyDown(e);
                return;
            }

            BindingExpression bindingExpression = GetBindingExpression(TextProperty);
            // Return on a box whose Text is not bound exits without calling the base handler and
            // leaves the event unhandled.
            if (bindingExpression == null)
                return;
            // Pushes the text now, whatever the binding's update trigger is, before focus is
            // cleared.
            bindingExpression.UpdateSource();
            Keyboard.ClearFocus();
            e.Handled = true;
            base.OnPreviewKeyDown(e);
        }

        private static void SelectivelyIgnoreMouseButton(object sender,
                                                         MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;
            // Walks up the visual tree from the clicked element to the TextBox that owns it; a
            // non-UIElement source stops the walk at once.
            while (parent != null &&
                   !(parent is TextBox))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            if (parent != null)
            {
                var textBox = (TextBox) parent;
                // Marking the first click handled stops it from placing the caret, which would
                // undo the select-all done on focus.
                if (!textBox.IsKeyboardFocusWithin)
                {
                    textBox.Focus();
                    e.Handled = true;
                }
            }
        }

        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            // Acts only when the event originated on the TextBox itself.
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
                textBox.SelectAll();
        }

        public string ValueUnit
        {
            get { return (string) GetValue(ValueUnitProperty); }
            set { SetValue(ValueUnitProperty, value); }
        }

        public string ComputedText
        {
            // Example: Text "12" with ValueUnit "kg" gives "12 kg"; an empty unit gives "12 " with
            // a trailing space.
            get { return string.Format("{0} {1}", Text, ValueUnit); }
        }

        private void RaisePropertyChanged(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            RaisePropertyChanged("ComputedText");
        }

        /// <summary>
        /// The new delegates wrap the same static methods, so they compare equal to the registered
        /// ones and remove them.
        /// </summary>
        public void Dispose()
        {
            RemoveHandler(PreviewMouseLeftButtonDownEvent,
                          new MouseButtonEventHandler(SelectivelyIgnoreMouseButton));
            RemoveHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText));
            RemoveHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText));
        }
    }
}
