using MELSALIO.Common.Interface.Helper;
using System.Windows;

namespace MELSALIO.PSxBuilder.Interface.ToBeRemoved {
    /// <summary>
    /// Central hub where callers raise lifecycle notifications and listeners subscribe. Each
    /// On...Event method raises its matching event for whoever has subscribed.
    /// </summary>
    public class CustomEventManager : ICustomEventManagerProperties {
        
        /// <summary>
        /// The Init/Initialized, Load/Loaded, Save/Saved, Generate/Generated and Close/Closed pairs
        /// each name a step before and after one operation. Raise them in that order.
        /// </summary>
        public delegate void InitHandler(object sender, BuilderFileEventArgs eventArgs);  // Declare delegate type InitHandler: For Init

        public delegate void InitializedHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type InitiallizedHandler: For Initialized

        public delegate void NewHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type NewHandler: For New Event

        public delegate void LoadHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type LoadHandler

        public delegate void LoadedHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type LoadedHandler

        public delegate void SaveHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type SaveHandler

        public delegate void SavedHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type SavedHandler

        public delegate void NavigateHandler(object sender, GUIEventArgs eventArgs); // Declare delegate type NavigateHandler

        public delegate void UIChangedHandler(object sender, GUIEventArgs eventArgs); // Declare delegate type UIChangedHandler

        public delegate void GenerateHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type GenerateHandler

        public delegate void GeneratedHandler(object sender, BuilderFileEventArgs eventArgs); // Declare delegate type GeneratedHandler

        public delegate void BuildStateChangedHandler(object sender, BuildStateEventArgs eventArgs); // Declare delegate type BuildStateChangedHandler

        public delegate void ComponentAccessChangedHandler(object sender, ComponentAccessEventArgs eventArgs); // Declare delegate type ComponentAccessChangedHandler

        public delegate void UIHandler(object sender, RoutedEventArgs e); // Declare delegate type UIHandler
        
        public delegate void ExitHandler(object sender, GenericEventArgs eventArgs); // Declare delegate type ExitHandler

        public delegate void DestroyedHandler(object sender, GenericEventArgs eventArgs); // Declare delegate type DestroyedHandler

        public delegate void NextStateHandler(object sender, GenericEventArgs eventArgs); // Declare delegate type NextStateHandler

        public delegate void StateChangedHandler(object sender, StateEventArgs eventArgs); // Declare delegate type StateChangedHandler

        public delegate void ErrorHandler(object sender, SizerErrorEventArgs eventArgs); // Declare delegate type ErrorHandler

        public delegate void CloseHandler(object sender, GenericEventArgs eventArgs); // Declare delegate type CloseHandler

        public delegate void ClosedHandler(object sender, GenericEventArgs eventArgs); // Declare delegate type ClosedHandler

        /// <summary>
        /// A field-like event is null until its first subscriber attaches. The accessor below has
        /// to check for that.
        /// </summary>
        public event InitHandler InitEvent; // Declare an event using the delegate
        public void OnInitEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException. With the check, raising with no listeners does nothing.
            if (InitEvent != null) // If anyone has registered for this event
                InitEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////
        public event InitializedHandler InitializedEvent; // Declare an event using the delegate
        public void OnInitializedEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event acessor method
            if (InitializedEvent != null) // If anyone has registered for this event
                InitializedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////
        public event NewHandler NewEvent; // Declare an event using the delegate
        public void OnNewEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (NewEvent != null) // If anyone has registered for this event
                NewEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////////
        public event LoadHandler LoadEvent; // Declare an event using the delegate
        public void OnLoadEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (LoadEvent != null) // If anyone has registered for this event
                LoadEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////
        public event LoadedHandler LoadedEvent; // Declare an event using the delegate
        public void OnLoadedEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (LoadedEvent != null) // If anyone has registered for this event
                LoadedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////////////
        public event SaveHandler SaveEvent; // Declare an event using the delegate
        public void OnSaveEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (SaveEvent != null) // If anyone has registered for this event
                SaveEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////
        public event SavedHandler SavedEvent; // Declare an event using the delegate
        public void OnSavedEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (SavedEvent != null) // If anyone has registered for this event
                SavedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////////////
        public event NavigateHandler NavigateEvent; // Declare an event using the delegate
        /// <summary>
        /// Navigation and UI change events carry GUIEventArgs rather than file arguments.
        /// </summary>
        public void OnNavigateEvent(object sender, GUIEventArgs eventArgs) { // Declare an event accessor method
            if (NavigateEvent != null) // If anyone has registered for this event
                NavigateEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        //////////////////////////////////////////////////////////
        public event UIChangedHandler UIChangedEvent; // Declare an event using the delegate
        public void OnUIChangedEvent(object sender, GUIEventArgs eventArgs) { // Declare an event accessor method
            if (UIChangedEvent != null) // If anyone has registered for this event
                UIChangedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////////////////////
        public event GenerateHandler GenerateEvent; // Declare an event using the delegate
        public void OnGenerateEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (GenerateEvent != null) // If anyone has registered for this event
                GenerateEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////
        public event GeneratedHandler GeneratedEvent; // Declare an event using the delegate
        public void OnGeneratedEvent(object sender, BuilderFileEventArgs eventArgs) { // Declare an event accessor method
            if (GeneratedEvent != null) // If anyone has registered for this event
                GeneratedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ////////////////////////////////////////////////
        public event BuildStateChangedHandler BuildStateChangedEvent; // Declare an event using the delegate
        public void OnBuildStateChangedEvent(object sender, BuildStateEventArgs eventArgs) { // Declare an event accessor method
            if (BuildStateChangedEvent != null) // If anyone has registered for this event
                BuildStateChangedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        //////////////////////////////////////////////
        public event ComponentAccessChangedHandler ComponentAccessChangedEvent; // Declare an event using the delegate
        /// <summary>
        /// This is raised when component access changes. The payload is ComponentAccessEventArgs.
        /// </summary>
        public void OnComponentAccessChangedEvent(object sender, ComponentAccessEventArgs eventArgs) { // Declare an event accessor method
            if (ComponentAccessChangedEvent != null) // If anyone has registered for this event
                ComponentAccessChangedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////////////
        public event UIHandler UIEvent;  // Declare an event using the delegate
        /// <summary>
        /// Takes the WPF RoutedEventArgs as it is, so a UI control handler can forward its own
        /// event here directly.
        /// </summary>
        public void OnUIEvent(object sender, RoutedEventArgs eventArgs) {  // Declare an event accessor method
            if (UIEvent != null) // If anyone has registered for this event
                UIEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
       ////////////////////////////////////////////////
        public event ExitHandler ExitEvent; // Declare an event using the delegate
        public void OnExitEvent(object sender, GenericEventArgs eventArgs) {  // Declare an event accessor method
            if (ExitEvent != null) // If anyone has registered for this event
                ExitEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////
        public event DestroyedHandler DestroyedEvent;  // Declare an event using the delegate
        public void OnDestroyedEvent(object sender, GenericEventArgs eventArgs) {  // Declare an event accessor method
            if (DestroyedEvent != null) // If anyone has registered for this event
                DestroyedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////
        public event NextStateHandler NextStateEvent;  // Declare an event using the delegate
        public void OnNextStateEvent(object sender, GenericEventArgs eventArgs) {  // Declare an event accessor method
            if (NextStateEvent != null) // If anyone has registered for this event
                NextStateEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ///////////////////////////////////////////////////
        public event StateChangedHandler StateChangedEvent; // Declare an event using the delegate
        public void OnStateChangedEvent(object sender, StateEventArgs eventArgs) {  // Declare an event accessor method
            if (StateChangedEvent != null) // If anyone has registered for this event
                StateChangedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        ////////////////////////////////////////////////////
        public event ErrorHandler ErrorEvent;  // Declare an event using the delegate
        /// <summary>
        /// Error notifications carry SizerErrorEventArgs. With no subscriber, the error is dropped
        /// without notice.
        /// </summary>
        public void OnErrorEvent(object sender, SizerErrorEventArgs eventArgs) {  // Declare an event accessor method
            if (ErrorEvent != null) // If anyone has registered for this event
                ErrorEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /////////////////////////////////////////////////
        public event CloseHandler CloseEvent; // Declare an event using the delegate
        public void OnCloseEvent(object sender, GenericEventArgs eventArgs) {  // Declare an event accessor method
            if (CloseEvent != null) // If anyone has registered for this event
                CloseEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        //////////////////////////////////////////////////////
        public event ClosedHandler ClosedEvent; // Declare an event using the delegate
        /// <summary>
        /// Raising this does not remove any subscribers. Handlers stay attached for the life of
        /// this instance.
        /// </summary>
        public void OnClosedEvent(object sender, GenericEventArgs eventArgs) {  // Declare an event accessor method
            if (ClosedEvent != null) // If anyone has registered for this event
                ClosedEvent(sender, eventArgs); // Notify (by invoking) all of the subscribers
        }
        /// <summary>
        /// Virtual, so a derived manager can report its own name. This base class always returns
        /// the default name.
        /// </summary>
        public virtual string EventManagerName {
            get { return "DEFAULT_EVENT_MANAGER"; }
        }
    }    
}
