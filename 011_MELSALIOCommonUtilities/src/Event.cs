#region Using Directives

using System;
using System.Windows;
using System.Windows.Controls;
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Event;

#endregion

namespace MELSALIO.Common.Utilities
{
    /// <summary>
    /// Class representing an IEvent.
    /// An IEvent is an object which can be shared among modules, helping to interact in a simple way.
    /// A IEvent represents an object which has changed in the program. The other modules, depending on 
    /// the flags they have put into this event, will react to it. The other thing they do is that they
    /// display the event in the top-forms (typically the log window).
    /// </summary>
    public class Event : IEvent
    {
        #region Members

        /// <summary>
        /// Module and class names must not contain this character, or the path fields become
        /// ambiguous.
        /// </summary>
        public const char EventPathSeparator = '|'; // Separator for event path

        /// <summary>
        /// See: <see cref="EventPath"/>
        /// </summary>
        protected string _eventPath;

        /// <summary>
        /// See: <see cref="ModuleName"/>
        /// </summary>
        private string _moduleName;

        /// <summary>
        /// See: <see cref="ClassName"/>
        /// </summary>
        private string _className;

        /// <summary>
        /// See: <see cref="Family"/>
        /// </summary>
        private string _family;

        /// <summary>
        /// See: <see cref="Type"/>
        /// </summary>
        private EventType _type;

        /// <summary>
        /// See: <see cref="Duration"/>
        /// </summary>
        private int _duration;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the class with the specified duration.
        /// </summary>
        /// <param name="duration">The duration. Any negative value stands for -1.</param>
        public Event(int duration = (int)EventDuration.OneShot)
        {
            // Check duration parameter
            Duration = duration;
            // IsValid is always null here in a fresh instance, so every event starts as
            // permanently valid; the watchdog calls it, so it must not be null.
            if (IsValid == null)
                IsValid = () => true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">Type of event raised</param>
        /// <param name="family">Family of event raised</param>
        /// <param name="argument">Argument of the event raised</param>
        /// <param name="moduleName"> Name of the module in which the event is raised. Cannot contain '|' char.</param>
        /// <param name="className"> Name of the class in which the event is raised. Cannot contain '|' char. </param>
        /// <param name="duration">The duration value. -1 to stay until cleared.</param>
        public Event(EventType type, string family = null, IEventArgs argument = null, string moduleName = null, string className = null, int duration = (int)EventDuration.OneShot)
            : this(duration)
        {
            // Each setter rebuilds EventPath, so the final path reflects all four fields once the
            // constructor returns.
            Type = type;
            Family = family;
            if (argument != null)
                EventArgs = argument;
            if (moduleName != null)
                ModuleName = moduleName;
            if (className != null)
                ClassName = className;
        }

        /// <summary>
        /// <para> Raise the event. The system will look for registered events. </para>
        /// <para> If the <see cref="OnEventRaised"/> property is set, it will be called.</para>
        /// </summary>
        public void Raise()
        {
            // Raise and Clear go through the shared ApplicationContext manager, which initializes
            // the environment on first use.
            ApplicationContext.EventManager.Raise(this);
        }

        /// <summary>
        /// <para> Clear the event. The system will look for registered events. </para>
        /// <para> The <see cref="OnEventCancelled"/> property will be called (if set).</para>
        /// </summary>
        public void Clear()
        {
            ApplicationContext.EventManager.Clear(this);
        }

        #endregion

        #region Functional Properties

        /// <summary>
        /// Gets or sets the event argument.
        /// </summary>
        /// <value>
        /// The EventArgument which will be passed to the delegate on invoke.
        /// </value>
        public IEventArgs EventArgs { get; set; }

        /// <summary>
        /// Gets the event path of the current event.
        /// </summary>
        /// <value>
        /// The EventPath is a unique identifier of the IEvent object.
        /// </value>
        public string EventPath { get { return _eventPath; } }

        /// <summary>
        /// Gets or sets the condition which determines if this event should be kept or removed.
        /// The <see cref="ApplicationContext.EventManager"/> watchdog will call this delegate.
        /// </summary>
        public Func<bool> IsValid { get; set; }

        /// <summary>
        /// Gets or sets the optional delegate which is called when the event is raised.
        /// </summary>
        public OnEventDelegate OnEventRaised { get; set; }

        /// <summary>
        /// Gets or sets the optional delegate which is called when the event is cancelled.
        /// </summary>
        public OnEventDelegate OnEventCancelled { get; set; }

        #endregion

        #region Filterable Properties Implementation

        /// <summary>
        /// Gets or sets the message to be displayed. Optional.
        /// </summary>
        /// <value>
        /// See <see cref="IEventMessage.Message"/>
        /// </value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the tooltip. Optional.
        /// </summary>
        /// <value>
        /// See <see cref="IEventMessage.Tooltip"/>
        /// </value>
        public string Tooltip { get; set; }

        /// <summary>
        /// Gets or sets the family.
        /// </summary>
        /// <value>
        /// The family.
        /// </value>
        public virtual string Family { get { return _family; } set { _family = value; UpdateEventPath(); } }

        /// <summary>
        /// Gets or sets the type of the event.
        /// </summary>
        /// <value>
        /// See <see cref="IEventCharacteristics.Type"/>
        /// </value>
        public virtual EventType Type { get { return _type; } set { _type = value; UpdateEventPath();  } }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IEvent"/> is displayed.
        /// </summary>
        /// <value>
        /// See <see cref="IEventCharacteristics.IsDisplayed"/>
        /// </value>
        public bool IsDisplayed { get; set; }

        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>
        /// See <see cref="IEventCharacteristics.Time"/>
        /// </value>
        public DateTime Time { get; set; }

        /// <summary>
        /// Gets or sets the duration. If equal to -1 there is no timeout.
        /// </summary>
        /// <value>
        /// See <see cref="IEventCharacteristics.Duration"/>
        /// </value>
        public int Duration { get { return _duration; } set { _duration = value < 0 ? (int)EventDuration.InfiniteDuration : value; } }

        /// <summary>
        /// Name of the module. Cannot contain '|' char.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        /// See <see cref="IEventLocation.ModuleName"/>
        public virtual string ModuleName { get { return _moduleName; } set { _moduleName = value; UpdateEventPath(); } }

        /// <summary>
        /// Name of the class. Cannot contain '|' char.
        /// </summary>
        /// <value>
        /// The name of the class.
        /// </value>
        /// See <see cref="IEventLocation.ClassName"/>
        public virtual string ClassName { get { return _className; } set { _className = value; UpdateEventPath(); } }

        #endregion

        /// <summary>
        /// Updates the model path.
        /// This function is automatically computed after, at least, the module name, the class name and the family are set correctly.
        /// This field is used as a unique identifier for the element.
        /// </summary>
        /// <value>
        /// See <see cref="IEvent.EventPath"/>
        /// </value>
        protected virtual void UpdateEventPath()
        {
            // Null parts format as empty text; for example module "Io", no class, family
            // "UserLog", type Error gives "Io||UserLog|Error".
            _eventPath = String.Format("{0}{1}{2}{3}{4}{5}{6}", ModuleName, EventPathSeparator, ClassName,
                EventPathSeparator, Family, EventPathSeparator, Type);
        }
    }
}
