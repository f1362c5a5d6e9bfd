/*
 * Views drop-down that mirrors every item of a views extension point. OnRecomposed clears the
 * list, copies all items, sorts them and raises an Items change. It runs at construction, on each
 * Recomposed event and on a culture change. Dispose detaches the Recomposed handler and the
 * culture listener.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;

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
    public class ViewsMenuButton : DefaultMenuButton, IDisposable, IWeakEventListener
    {
        private readonly IExtensionPoint<ToolBarMenuButtonItem> views;
        private readonly ILocalizationProvider provider;
        private readonly List<ToolBarMenuButtonItem> items = new List<ToolBarMenuButtonItem>();
        /// <summary>
        /// Returns an array copy, so a rebuild cannot alter a sequence a caller is already
        /// enumerating.
        /// </summary>
        public override IEnumerable<ToolBarMenuButtonItem> Items { get { return items.ToArray(); } }
        public override string AutomationId { get { return "Views"; } }

        public ViewsMenuButton([NotNull] IExtensionPoint<ToolBarMenuButtonItem> views, [NotNull] ILocalizationProvider provider)
            : base(provider, "Views", "Views", 135)
        {
            Requires.NotNull(views, nameof(views));
            Requires.NotNull(provider, nameof(provider));
            this.views = views;
            this.provider = provider;
            // Populates before subscribing, so the button shows the current views right away.
            OnRecomposed();
            views.Recomposed += OnRecomposed;
            CultureChangedEventManager.AddListener(provider, this);
        }

        private void OnRecomposed(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e) { OnRecomposed(); }
        private void OnRecomposed()
        {
            lock (items)
            {
                items.Clear();
                items.AddRange(views);
                items.Sort(Comparison);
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
        /// Same order as the help menu: items with an Order sort after unordered ones and among
        /// themselves by Order; unordered items sort by header, null first. Example: X with Order
        /// 2, Y with Order 1 and Z without an order give Z, Y, X.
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
            // Reference comparison, so two items without a header tie at 0.
            if (xHeader == yHeader)
                return 0;
            if (null == xHeader)
                return -1;
            if (null == yHeader)
                return 1;

            return Comparer.Default.Compare(xHeader.Data, yHeader.Data);
        }

        public void Dispose()
        {
            views.Recomposed -= OnRecomposed;
            CultureChangedEventManager.RemoveListener(provider, this);
        }

        /// <summary>
        /// A culture change rebuilds and re-sorts the list from the header data as it then stands;
        /// any other manager type returns false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CultureChangedEventManager))
            {
                OnRecomposed();
                return true;
            }
            return false;
        }
    }
}
