/*
 * Gives XamMenuItem radio-button behaviour through an attached GroupName property. Setting a
 * non-empty name records the item and its group in a static map shared by every item, and
 * subscribes the item to its Checked event; clearing the name removes both. When a grouped item is
 * checked, every other recorded item with the same group name is unchecked. Group names are
 * compared with string equality, so they are case-sensitive.
 */
using System.Collections.Generic;
using Infragistics.Controls.Menus;
using System.Windows;

namespace JaldaVex.Presentation.Views
{
    public class XamMenuItemExtensions : DependencyObject
    {

        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.RegisterAttached(
                "GroupName",
                typeof(string),
                typeof(XamMenuItemExtensions),
                new PropertyMetadata(string.Empty, OnGroupNameChanged));

        /// <summary>
        /// Maps each grouped menu item to its group name. menuItem_Checked scans the whole map on
        /// every check, so the work grows with the number of grouped items across all groups.
        /// </summary>
        private static Dictionary<XamMenuItem, string> elementToGroupNames =
            new Dictionary<XamMenuItem, string>();
        public static Dictionary<XamMenuItem, string> ElementToGroupNames
        {
            get { return XamMenuItemExtensions.elementToGroupNames; }
        }

        public static void SetGroupName(XamMenuItem element, string value)
        {
            element.SetValue(GroupNameProperty, value);
        }

        public static string GetGroupName(XamMenuItem element)
        {
            return element.GetValue(GroupNameProperty).ToString();
        }

        private static void OnGroupNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XamMenuItem menuItem = d as XamMenuItem;

            if (menuItem != null)
            {
                string newGroupName = e.NewValue.ToString();
                string oldGroupName = e.OldValue.ToString();

                // An empty or null new name detaches the item even if it was never grouped;
                // Dictionary.Remove and removing a handler that was never added both do nothing in
                // that case.
                if (string.IsNullOrEmpty(newGroupName))
                {
                    RemoveCheckboxFromGrouping(menuItem);
                    return;
                }
                // When the name changes from one non-empty value to another, the old entry and
                // handler are dropped first, so the item ends up subscribed once and mapped only
                // to the new name.
                if (newGroupName != oldGroupName)
                {
                    if (!string.IsNullOrEmpty(oldGroupName))
                    {
                        RemoveCheckboxFromGrouping(menuItem);
                    }
                    ElementToGroupNames.Add(menuItem, e.NewValue.ToString());
                    menuItem.Checked += new System.EventHandler(menuItem_Checked);
                }
            }
        }

        private static void RemoveCheckboxFromGrouping(XamMenuItem checkBox)
        {
            ElementToGroupNames.Remove(checkBox);
            checkBox.Checked -= new System.EventHandler(menuItem_Checked);
        }

        /// <summary>
        /// Reads the sender's current group name and unchecks every other mapped item that shares
        /// it; items in other groups are untouched. Example: A and B in group "view" and C in group
        /// "sort": checking A unchecks B only.
        /// </summary>
        static void menuItem_Checked(object sender, System.EventArgs e)
        {
            XamMenuItem d = sender as XamMenuItem;

            foreach (var item in ElementToGroupNames)
            {
                if ((item.Key != d) && (item.Value == GetGroupName(d)))
                {
                    item.Key.IsChecked = false;
                }
            }
        }
    }
}
