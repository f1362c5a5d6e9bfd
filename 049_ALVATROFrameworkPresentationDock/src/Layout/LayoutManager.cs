/*
 * Keeps the layout of one AvalonDock region in the personalization store, under a key built from
 * the region name and the target's layout scope. On construction it restores the stored layout for
 * that key, or else applies the initial layout parameter. It then subscribes to the store's load
 * and save requests. Save rebuilds the live layout in a detached DockingManager, prunes that copy,
 * and writes it into a LayoutDictionary shared by all regions. Load and Reset hand the rebuild to
 * the region behavior, and Dispose unsubscribes and saves once more.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Xceed.Wpf.AvalonDock;
using Xceed.Wpf.AvalonDock.Layout;
using Xceed.Wpf.AvalonDock.Layout.Serialization;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Personalization;
using ALVATRO.ToolPattern.Presentation.Docking;

namespace ALVATRO.Framework.Presentation.Docking.Layout
{
    internal class LayoutManager : ILayoutManager, IDisposable
    {
        private const string LayoutParameter = "http://zallanex-electric.com/parameters/workbench/layout/avalon";
        private const string InitialParameter = "http://zallanex-electric.com/parameters/workbench/layout/initial";

        private readonly IPersonalizationService personalization;
        private readonly AvalonDockRegionBehavior behavior;
        /// <summary>
        /// Entry key in the shared dictionary; region "Shell" with scope "Main" gives "Shell/Main".
        /// </summary>
        private readonly String key;
        /// <summary>
        /// Makes Load, Reset and Save run one at a time on this instance.
        /// </summary>
        private readonly Object sync = new Object();

        internal LayoutManager(IPersonalizationService personalization, AvalonDockRegionBehavior behavior)
        {
            Requires.NotNull(personalization, "personalization");
            Requires.NotNull(behavior, "behavior");

            this.personalization = personalization;
            this.behavior = behavior;

            key = LayoutScope(behavior);

            // Runs last so the fields and key are set before the stored layout is read.
            Initialize();
        }

        private static String LayoutScope(AvalonDockRegionBehavior behavior)
        {
            var scope = DockRegion.GetLayoutScope(behavior.Target);

            // ReSharper disable LocalizableElement
            return String.Format("{0}/{1}", behavior.Region.Name, scope);
            // ReSharper restore LocalizableElement
        }

        private void Initialize()
        {
            Initialize(behavior.Target);

            personalization.LoadRequested += OnLoadRequested;
            personalization.SaveRequested += OnSaveRequested;
        }

        /// <summary>
        /// A stored entry for this key wins and is deserialized with the hide flag. The initial
        /// layout parameter applies only when there is no dictionary or no entry for the key.
        /// </summary>
        internal void Initialize(DockingManager manager)
        {
            var dictionary = personalization.GetValue<LayoutDictionary>(LayoutParameter);
            if (dictionary != null)
            {
                string layout;
                if (dictionary.TryGetValue(key, out layout))
                {
                    Deserialize(manager, layout, true);
                    return;
                }
            }

            AvalonDock.Initialize(manager, personalization.GetValue<DockingLayout>(InitialParameter));
        }

        private void OnLoadRequested(object sender, EventArgs e)
        {
            Load();
        }

        private void OnSaveRequested(object sender, EventArgs e)
        {
            Save();
        }

        public void Load()
        {
            lock (sync)
            {
                behavior.ResetLayout();
            }
        }

        public void Reset()
        {
            lock (sync)
            {
                // The parameter holds the whole dictionary, so this clears the stored layouts of
                // every region, not just this key.
                personalization.ResetValue(LayoutParameter);
                behavior.ResetLayout();
            }
        }

        public void Save()
        {
            lock (sync)
            {
                // Serialize current layout from the region.
                var current = Serialize(behavior.Target);

                // Round-tripping into a fresh DockingManager means the pruning below changes a
                // copy, not the live region.
                var target = new DockingManager();

                Deserialize(target, current);

                var instances = AvalonDock.Content(target).ToArray();
                // Each copied content item is matched to the live one by ContentId. Live content
                // that is persistent and visible records its index in its parent as
                // PreviousContainerIndex, and its copy is hidden, so it is saved hidden with a
                // restore position. Content that is missing or not marked persistent (an unset
                // flag counts as not persistent) is closed and so dropped from the saved layout.
                for (int i = instances.Length - 1; i >= 0; i--)
                {
                    var instance = AvalonDock.Content(behavior.Target, instances[i].ContentId);
                    if (instance != null && LayoutContentMetadata.GetPersistent(instance) == true)
                    {
                        if (!instance.IsHidden)
                        {
                            var parent = instance.Parent as ILayoutGroup;
                            if (parent != null)
                                instances[i].PreviousContainerIndex = parent.IndexOfChild(instance);

                            if (!instances[i].IsHidden)
                                instances[i].Hide();
                        }
                    }
                    else
                        instances[i].Close();
                }

                // Get the current dictionary.
                var dictionary = personalization.GetValue<LayoutDictionary>(LayoutParameter) ?? new LayoutDictionary();

                // Update the new value.
                dictionary[key] = Serialize(target);
                personalization.SetValue(LayoutParameter, dictionary);
            }
        }

        /// <summary>
        /// Gets a <see cref="String" /> containing the serialized layout of the <see
        /// cref="DockingManager" />.
        /// </summary>
        /// <param name="manager">
        ///   The <see cref="DockingManager" /> whose layout to serialize.
        /// </param>
        /// <returns>
        ///   A <see cref="String" /> containing the serialized layout.
        /// </returns>
        private static String Serialize(DockingManager manager)
        {
            if (manager.CheckAccess())
            {
                var serializer = new XmlLayoutSerializer(manager);
                using (var output = new StringWriter())
                {
                    serializer.Serialize(output);
                    return output.ToString();
                }
            }

            // Off the UI thread the method re-enters itself through the Dispatcher, which blocks
            // until serialization finishes there.
            return manager.Dispatcher.Invoke(() => Serialize(manager));
        }

        /// <summary>
        /// Populates the <see cref="DockingManager" /> by serialized layout.
        /// </summary>
        /// <param name="manager">
        ///   The <see cref="DockingManager" /> to populate.
        /// </param>
        /// <param name="layout">
        ///   The serialized layout.
        /// </param>
        private static void Deserialize(DockingManager manager, String layout, Boolean hide = false)
        {
            if (manager.CheckAccess())
            {
                var serializer = new XmlLayoutSerializer(manager);
                using (var input = new StringReader(layout))
                    serializer.Deserialize(input);

                // With hide set, every visible content item is hidden, so the restored layout
                // starts with its content hidden.
                if (hide)
                {
                    var instances = AvalonDock.Content(manager).ToArray();
                    for (int i = instances.Length - 1; i >= 0; i--)
                    {
                        if (!instances[i].IsHidden)
                            instances[i].Hide();
                    }
                }
            }
            else
                manager.Dispatcher.Invoke(() =>
                {
                    Deserialize(manager, layout);
                });
        }

        public void Dispose()
        {
            // Unsubscribing before the final Save stops further load or save requests from
            // reaching a disposed manager.
            personalization.LoadRequested -= OnLoadRequested;
            personalization.SaveRequested -= OnSaveRequested;

            Save();
        }
    }
}
