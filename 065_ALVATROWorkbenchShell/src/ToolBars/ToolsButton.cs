/*
 * Tools drop-down that mirrors the menu items of a tools extension point. Populate rebuilds the
 * private list from only the ToolBarMenuButtonMenuItem entries, sorts them by header and raises an
 * Items change. It runs at construction, after each Recomposed event and on a culture change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Localization.Annotations;
using ALVATRO.ToolPattern.Presentation.Shell;
using ALVATRO.ToolPattern.Presentation.Shell.Extensibility;

namespace ALVATRO.Workbench.Shell.ToolBars
{
    public class ToolsButton : DefaultMenuButton, IWeakEventListener
    {
        private readonly IExtensionPoint<ToolBarMenuButtonItem> tools;
        private readonly List<ToolBarMenuButtonMenuItem> items = new List<ToolBarMenuButtonMenuItem>();
        /// <summary>
        /// Returns a copy, so callers keep a stable snapshot while Populate clears and refills the
        /// list.
        /// </summary>
        public override IEnumerable<ToolBarMenuButtonItem> Items { get { return items.ToArray(); } }
        public override string AutomationId { get { return "Tools"; } }

        public ToolsButton([NotNull] IExtensionPoint<ToolBarMenuButtonItem> tools, [NotNull] ILocalizationProvider provider)
            : base(provider, "Tools", "Tools", 130)
        {
            Requires.NotNull(tools, nameof(tools));
            this.tools = tools;
            Populate();
            tools.Recomposed += OnToolsRecomposed;
            CultureChangedEventManager.AddListener(provider, this);
        }

        private void OnToolsRecomposed(object sender, RecomposeEventArgs<ToolBarMenuButtonItem> e) { Populate(); }

        private void Populate()
        {
            lock (items)
            {
                items.Clear();
                items.AddRange(tools.OfType<ToolBarMenuButtonMenuItem>());
                items.Sort(Comparison);
            }
            OnPropertyChanged("Items");
        }

        /// <summary>
        /// Sorts by header alone, with no Order check: a null header comes first, reference-equal
        /// headers count as equal, and the rest are compared by Comparer.Default on Data.
        /// </summary>
        private static int Comparison(ToolBarMenuButtonMenuItem x, ToolBarMenuButtonMenuItem y)
        {
            var xHeader = x.Header;
            var yHeader = y.Header;
            if (xHeader == yHeader)
                return 0;
            if (null == xHeader)
                return -1;
            if (null == yHeader)
                return 1;

            return Comparer.Default.Compare(xHeader.Data, yHeader.Data);
        }

        /// <summary>
        /// A culture change re-sorts the list from the header data as it then stands; any other
        /// manager type returns false.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CultureChangedEventManager))
            {
                Populate();
                return true;
            }
            return false;
        }
    }
}
