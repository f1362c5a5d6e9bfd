using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Event
{
    /// <summary>
    /// Event contains the required elements:
    /// * Target 
    /// * Type
    /// * Family
    /// </summary>
    public class Event : IEvent
    {
        #region Event duration constant value.

        /// <summary>
        /// Infinite duration event
        /// </summary>
        public const int InfiniteDuration = -1;

        /// <summary>
        /// One shot event
        /// </summary>
        public const int OneShot = 0;

        /// <summary>
        /// Event path separator
        /// </summary>
        public const char EventPathSeparator = '|';

        #endregion

        /// <summary>
        /// Event path
        /// </summary>
        protected String _eventPath;

        /// <summary>
        /// Event model name
        /// </summary>
        private string _moduleName;

        /// <summary>
        /// Event model class name
        /// </summary>
        private string _className;


        /// <summary>
        /// Event family
        /// </summary>
        private string _family;

        /// <summary>
        /// Event type
        /// </summary>
        private EventType _type;

        /// <summary>
        /// Event duration
        /// </summary>
        private int _duration;

        /// <summary>
        /// Event context argument
        /// </summary>
        public IEventArgs EventArgs { get; set; }

        /// <summary>
        /// Provide event path.
        /// </summary>
        public string EventPath
        {
            get
            {
                // Stays null until one of the four path setters runs, so an event built with only
                // the duration constructor has no path.
                return _eventPath;
            }
        }

        /// <summary>
        /// Association of a boolean function with the event instance. This is mainly use in case of duration is superior than -1. In this way,
        /// when the event will be initialized the function will be execute and event will be raised ONLY IF function returns true. This allow
        /// to manage event raise dynamically.
        /// </summary>
        public Func<Boolean> IsValid { get; set; }

        /// <summary>
        /// Event delegate
        /// </summary>
        public OnEventDelegate OnEventRaised { get; set; }

        /// <summary>
        /// Event delegate on cancelled
        /// </summary>
        public OnEventDelegate OnEventCancelled { get; set; }

        /// <summary>
        /// Associated message to the event.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Associated tooltip to the event. Can be use for example to add tooltip to a menu item.
        /// </summary>
        public string Tooltip { get; set; }

        /// <summary>
        /// Event family.
        /// </summary>
        public virtual string Family
        {
            get
            {
                return _family;
            }

            set
            {
                _family = value;
                // Every path-forming setter rebuilds the path from all current values. Setting the
                // parts in any order gives the same final path.
                UpdateEventPath();
            }
        }

        /// <summary>
        /// Event type.
        /// </summary>
        public virtual EventType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
                // A subclass that overrides UpdateEventPath is called from here too, so
                // EventPattern rebuilds its regex each time the type is set.
                UpdateEventPath();
            }
        }

        /// <summary>
        /// If true, the event has been displayed else false.
        /// </summary>
        public Boolean IsDisplayed { get; set; }

        /// <summary>
        /// When event has been raised.
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// The duration is like a time to live. When elapsed time is over duration, the event needs to be removed.
        /// It is useful to manage event life and its queue.
        /// The duration parameter must be a integer and specify in second.
        /// (-1) -> Infinite time to live
        /// (0)  -> Event raised when creating and need to be removed by the event manager after being raised
        /// (x)  -> Event raised when creating and need to be removed by the event manager after elapsing x seconds
        /// </summary>
        public int Duration
        {
            get
            {
                return _duration;
            }
            set
            {
                // Any negative value becomes InfiniteDuration, so -5 is stored as -1. 0 means one
                // shot, and a positive value is a lifetime in seconds.
                _duration = (value < 0) ? InfiniteDuration : value;
            }
        }

        /// <summary>
        /// Allow to specify target associated to an event. It specify the module.
        /// </summary>
        public virtual string ModuleName
        {
            get
            {
                return _moduleName;
            }
            set
            {
                _moduleName = value;
                UpdateEventPath();
            }
        }

        /// <summary>
        /// Allow to specify target associated to an event. It specify the class.
        /// </summary>
        public virtual string ClassName
        {
            get
            {
                return _className;
            }
            set
            {
                _className = value;
                UpdateEventPath();
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Event(int duration = OneShot)
        {
            // Goes through the property setter so negative durations are normalised here as well.
            Duration = duration;
            // Nothing can have set IsValid before this point, so every event starts with a
            // predicate that always returns true and is raised unless the caller replaces it.
            if(IsValid == null)
                IsValid = ()=>true;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="type">Event type</param>
        /// <param name="family">Event family</param>
        /// <param name="argument">Event context argument</param>
        /// <param name="moduleName">Event module name</param>
        /// <param name="className">Event class name</param>
        /// <param name="duration">Event duration</param>
        public Event( EventType type, string family, IEventArgs argument = null, string moduleName = null, string className = null, int duration = OneShot)
            :this(duration)
        {
            // Each of these setters rebuilds the path, so the path is rebuilt up to four times
            // during construction.
            Type = type;
            Family = family;

            // Null arguments are skipped, so the setters for those parts never run from here.
            if(argument != null)
                EventArgs = argument;

            // When the module or class is left null, String.Format renders it as empty, giving a
            // path such as "||File|<type name>".
            if (moduleName != null)
                ModuleName = moduleName;

            if (className != null)
                ClassName = className;
        }

        /// <summary>
        /// Raise event
        /// </summary>
        public void Raise()
        {
            // Lifetime, duration expiry and queueing are left to the shared event manager.
            ApplicationContext.EventManager.Raise(this);
        }

        /// <summary>
        /// Fires on cancelled
        /// </summary>
        public void Clear()
        {
            // Hands this instance to the shared manager, which decides what happens to it.
            ApplicationContext.EventManager.Clear(this);
        }

        /// <summary>
        /// Update event path
        /// </summary>
        protected virtual void UpdateEventPath()
        {
            // The path is the four parts joined by '|' in a fixed order: module, class, family,
            // type. Module "Core", class "Main" and family "File" give "Core|Main|File|<type
            // name>". EventPattern matching depends on this order and separator.
            _eventPath = String.Format("{0}{1}{2}{3}{4}{5}{6}", ModuleName, EventPathSeparator,
                                                                ClassName, EventPathSeparator,
                                                                Family, EventPathSeparator,
                                                                (Type).ToString());
        }
   }
}
