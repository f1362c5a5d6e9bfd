/*
 * Builds the Help drop-down from a help extension point and keeps it current. Recomposing removes
 * departing items, while Recomposed and culture changes rebuild the whole list, sort it with
 * Comparison and enable the button only when it holds at least one item. Items hands out an array
 * copy, and Dispose detaches both handlers and the culture listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;
using System.Collections.Concurrent;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class HelpMenuButton : DefaultMenuButton, IDisposable, IWeakEventListener
    {
        /// <summary>
        /// Menu item bound to ShellCommands.Help; its Order of int.MinValue puts it before every
        /// other ordered item, but Comparison still places it after items that have no order.
        /// </summary>
        public class HelpButton : DefaultMenuButtonItem, IOrderable
        {
            public override ICommand Command { get { return ShellCommands.Help; } }
            public int Order { get { return int.MinValue; } }
            public HelpButton([NotNull] ILocalizationProvider provider)
                : base(provider, "Help", "Questionmark") { }
        }

        private readonly IExtensionPoint<ToolBarMenuButtonItem> help;
        private readonly ILocalizationProvider provider;
        private readonly List<ToolBarMenuButtonItem> items = new List<ToolBarMenuButtonItem>();
        public override IEnumerable<ToolBarMenuButtonItem> Items { get { return items.ToArray(); } }
        public override string AutomationId { get { return "HelpMenu"; } }

        public HelpMenuButton([NotNull] IExtensionPoint<ToolBarMenuButtonItem> help, [NotNull] ILocalizationProvider provider)
            : base(provider, "Help", "Questionmark", 150)
        {
            Requires.NotNull(help, nameof(help));
            Requires.NotNull(provider, nameof(provider));
            this.help = help;
            this.provider = provider;
            OnRecomposed(help);
            help.Recomposing += OnRecomposing;
            help.Recomposed += OnRecomposed;
            CultureChangedEventManager.AddListener(provider, this);
        }

        private void OnRecomposing(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e) { OnRecomposing(e.RemoveValues); }

        /// <summary>
        /// Drops the departing items under the list lock; IsEnabled and the Items notification
        /// change only in OnRecomposed.
        /// </summary>
        private void OnRecomposing(IEnumerable<ToolBarMenuButtonItem> remove)
        {
            lock (items)
                foreach (var i in remove)
                    items.Remove(i);
        }

        private void OnRecomposed(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e) { OnRecomposed(e.AddValues); }
        /// <summary>
        /// Ignores the added values and rebuilds from the whole extension point, so the list
        /// matches the point's full contents whichever values changed.
        /// </summary>
        private void OnRecomposed(IEnumerable<ToolBarMenuButtonItem> add)
        {
            lock (items)
            {
                items.Clear();
                items.AddRange(help);
                items.Sort(Comparison);
                IsEnabled = items.Count > 0;
            }
            OnPropertyChanged("Items");
        }

        private static int? GetOrder(ToolBarMenuButtonItem item)
        {
            var i = item as IOrderable;
            if (i != null)
                return i.Order;
            return null;
        }


        private static ILocalizedData GetHeader(ToolBarMenuButtonItem item)
        {
            var i = item as ToolBarMenuButtonMenuItem;
            if (i != null)
                return i.Header;
            return null;
        }

        /// <summary>
        /// Ordered items sort after unordered ones and among themselves by Order; unordered items
        /// sort by header, null first, then by Comparer.Default on Data. Example: A with Order 5, B
        /// unordered and Help with int.MinValue sort as B, Help, A.
        /// </summary>
        private static int Comparison(ToolBarMenuButtonItem x, ToolBarMenuButtonItem y)
        {
            var xOrder = GetOrder(x);
            var yOrder = GetOrder(y);

            if (xOrder != null && yOrder != null)
                return xOrder.Value.CompareTo(yOrder.Value);
            if (xOrder != null)
                return 1;
            if (yOrder != null)
                return -1;

            var xHeader = GetHeader(x);
            var yHeader = GetHeader(y);
            if (xHeader == yHeader)
                return 0;
            if (null == xHeader)
                return -1;
            if (null == yHeader)
                return 1;

            return Comparer.Default.Compare(xHeader.Data, yHeader.Data);
        }

        /// <summary>
        /// Removes every current extension item from the list and unsubscribes, so the extension
        /// point and the culture manager no longer call back into this button.
        /// </summary>
        public void Dispose()
        {
            OnRecomposing(help);
            help.Recomposing -= OnRecomposing;
            help.Recomposed -= OnRecomposed;
            CultureChangedEventManager.RemoveListener(provider, this);
        }

        /// <summary>
        /// A culture change rebuilds and re-sorts the list from the header data as it stands after
        /// the change; any other manager type is answered with false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CultureChangedEventManager))
            {
                OnRecomposed(help);
                return true;
            }
            return false;
        }
    }
}
