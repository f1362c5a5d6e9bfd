/*
 * Provides attached properties that add behaviour to tree items without subclassing them.
 * IsBroughtIntoViewWhenSelected hooks the Selected event so that a newly selected TreeViewItem
 * scrolls itself into view. Command, set on any Control, hooks double-click and key-down so the
 * command runs when the user double-clicks or presses Return; on a TreeViewItem this happens only
 * while the item is selected. CommandParameter is stored and can be read, but both handlers pass
 * null to the command. The Command properties are registered in the static constructor, which runs
 * before any member of the class is used.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JaldaVex.ToolPattern.Client
{
  /// <summary>
  ///source http://msdn.microsoft.com/en-us/magazine/dd419663.aspx#id0070035
  /// </summary>
  public static class TreeViewItemBehavior
  {
    /// <summary>
    /// Defaults to false. The change callback subscribes the item to Selected only when the value
    /// becomes true.
    /// </summary>
    public static readonly DependencyProperty IsBroughtIntoViewWhenSelectedProperty =
        DependencyProperty.RegisterAttached(
        "IsBroughtIntoViewWhenSelected",
        typeof(bool),
        typeof(TreeViewItemBehavior),
        new UIPropertyMetadata(false, OnIsBroughtIntoViewWhenSelectedChanged));

    public static bool GetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem)
    {
      return (bool)treeViewItem.GetValue(IsBroughtIntoViewWhenSelectedProperty);
    }

    public static void SetIsBroughtIntoViewWhenSelected(TreeViewItem treeViewItem, bool value)
    {
      treeViewItem.SetValue(IsBroughtIntoViewWhenSelectedProperty, value);
    }

    static void OnIsBroughtIntoViewWhenSelectedChanged(
      DependencyObject depObj, DependencyPropertyChangedEventArgs e)
    {
      TreeViewItem item = depObj as TreeViewItem;
      if (item == null)
        return;

      // Guards the unboxing below: a value that is not a bool leaves the subscription unchanged.
      if (e.NewValue is bool == false)
        return;

      // WPF calls the change callback only when the value actually changes, so each switch between
      // true and false adds or removes the handler exactly once.
      if ((bool)e.NewValue)
        item.Selected += OnTreeViewItemSelected;
      else
        item.Selected -= OnTreeViewItemSelected;
    }

    static void OnTreeViewItemSelected(object sender, RoutedEventArgs e)
    {
      // Only react to the Selected event raised by the TreeViewItem
      // whose IsSelected property was modified.  Ignore all ancestors
      // who are merely reporting that a descendant's Selected fired.
      if (!Object.ReferenceEquals(sender, e.OriginalSource))
        return;

      TreeViewItem item = e.OriginalSource as TreeViewItem;
      // BringIntoView asks the enclosing scroll host to scroll this item's bounds into view.
      if (item != null)
        item.BringIntoView();
    }

    /// <summary>
    /// Assigned once in the static constructor, together with its change callback.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Accessed in UI thread only")]
    public static DependencyProperty CommandProperty;

    public static void SetCommand(DependencyObject target, ICommand value)
    {
        target.SetValue(CommandProperty, value);
    }

    [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Accessed in UI thread only")]
    public static DependencyProperty CommandParameterProperty;

    public static void SetCommandParameter(DependencyObject target, Object value)
    {
        target.SetValue(CommandParameterProperty, value);
    }
    public static Object GetCommandParameter(DependencyObject target)
    {
        return target.GetValue(CommandParameterProperty);
    }

    /// <summary>
    /// Builds the Command change callback and registers both command properties. Registering the
    /// same attached property name twice for one owner type throws, and the static constructor
    /// guarantees a single run.
    /// </summary>
    static TreeViewItemBehavior()
    {
        // register attached properties
        
        // CommandProperty
        PropertyChangedCallback commandChanged =
          delegate(DependencyObject target, DependencyPropertyChangedEventArgs e)
          {

              Control c = target as Control;
              if (c != null)
              {
                  // Handlers are added only when the value goes from null to non-null, and removed
                  // only when it goes from non-null to null. Replacing one command with another
                  // therefore keeps the single existing subscription, and the handlers read the
                  // new command when the event fires.
                  if (e.NewValue != null && e.OldValue == null)
                  {
                      c.MouseDoubleClick += OnMouseDoubleClick;
                      c.KeyDown += OnKeyDown;

                  }
                  else if (e.NewValue == null && e.OldValue != null)
                  {
                      c.MouseDoubleClick -= OnMouseDoubleClick;
                      c.KeyDown -= OnKeyDown;
                  }
              }
          };
        
        CommandProperty = DependencyProperty.RegisterAttached(
           "Command",
           typeof(ICommand),
           typeof(TreeViewItemBehavior),
           new UIPropertyMetadata(commandChanged));

        CommandParameterProperty = DependencyProperty.RegisterAttached(
            "CommandParameter",
            typeof(Object),
            typeof(TreeViewItemBehavior),
            new UIPropertyMetadata(null));
    }

    #region double click support
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Irrelevant here")]
    static void OnMouseDoubleClick(object sender, RoutedEventArgs e)
    {
        Control control = sender as Control;
        // The command is read when the event fires, so the currently bound command is the one that
        // runs.
        ICommand command = (ICommand)control.GetValue(CommandProperty);
        Object commandParameter = control.GetValue(CommandParameterProperty);

        commandParameter = null; // parameter is never used

        // this is a bit plumpe, but the minimum access needed to TreeView object model
        if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected) return;

        // CanExecute is checked with null. Once the selection check has passed, Handled is set
        // even if CanExecute returned false; an unselected TreeViewItem returns earlier and leaves
        // the event unhandled.
        if (command.CanExecute(commandParameter))
            command.Execute(commandParameter);

        e.Handled = true;
    }
    #endregion
    #region CutCopyPaste support
    [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Irrelevant here")]
    static void OnKeyDown(object sender, KeyEventArgs e)
    {
        // this is a bit plumpe, but the minimum access needed to TreeView object model
        if (sender is TreeViewItem && !((TreeViewItem)sender).IsSelected) return;

        Control control = sender as Control;
        // Only Return triggers the command. This path never sets Handled, unlike the double-click
        // path, so the key event continues to route.
        if (e.Key == Key.Return)
        {
            ICommand command = (ICommand)control.GetValue(CommandProperty);
            Object commandParameter = control.GetValue(CommandParameterProperty);

            commandParameter = null; // parameter is never used

            if (command.CanExecute(commandParameter))
                command.Execute(commandParameter);
        }
    }
    #endregion
  }
}
