using System.Windows;

namespace ALVATRO.ToolPattern.Localization
{
    /// <summary>
    /// Use WeakEventPattern to listen for Culture Changed events.
    /// Used for updating view.
    /// </summary>
    public class CultureChangedEventManager : WeakEventManager
    {
        /// <summary>
        /// WeakEventManager keeps its manager table per thread, so each thread that uses this
        /// manager gets its own instance.
        /// </summary>
        private static CultureChangedEventManager CurrentManager
        {
            get
            {
                var managerType = typeof(CultureChangedEventManager);
                CultureChangedEventManager manager = (CultureChangedEventManager)GetCurrentManager(managerType);

                // at first use, create and register a new manager 
                if (manager == null)
                {
                    manager = new CultureChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        /// <summary>
        /// The constructor is private, so only CurrentManager creates instances.
        /// </summary>
        private CultureChangedEventManager()
        {
        }
    
        // attach a listener to the CultureChanged event. 
        protected override void StartListening(object source)
        {
            ((ILocalizationProvider)source).CultureChanged += new System.EventHandler(OnCultureChanged);
        }

        //detach a listener from the CultureChanged Event. 
        protected override void StopListening(object source)
        {
            ((ILocalizationProvider)source).CultureChanged -= new System.EventHandler(OnCultureChanged);
        }

        // handle the event on behalf of the source and deliver that event to all of its listeners
        void OnCultureChanged(object sender, System.EventArgs e)
        {
            // Forwards the event to the listeners registered for this sender, each receiving it
            // through its ReceiveWeakEvent method.
            DeliverEvent(sender, e);
        }
 
        //provide the manager identity for all
        // consumers of this event in the process.
        public static void AddListener(ILocalizationProvider source, IWeakEventListener listener)
        {
            // The source must be an ILocalizationProvider, because StartListening casts to it. The
            // event does not keep listeners alive.
            CurrentManager.ProtectedAddListener(source, listener);
        }

        public static void RemoveListener(ILocalizationProvider source, IWeakEventListener listener)
        {
            // Removing a listener that was never added goes through the same manager instance.
            CurrentManager.ProtectedRemoveListener(source, listener);
        }
    }
}
