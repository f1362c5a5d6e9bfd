/*
 * Reads the "statemachinesection" configuration section and turns each configured state machine
 * into a JaldaVexStateMachineForConfig<string> registered in a Unity container. The section holds
 * a StateMachines collection of StateMachine items, and each item carries its States, keyed by Id,
 * and its Transitions, keyed by a running counter so several transitions can share one EventId.
 * CreateStateMachines walks these elements in order: for each machine it adds the states, then the
 * transitions, initializes the machine with its initial state and registers it under its Id. The
 * other classes only map XML elements and attributes to typed properties.
 */
namespace JaldaVex.Business.StateMachines.Configuration
{
    using System.Collections;
    using System.ComponentModel;
    using System.Configuration;
    using JaldaVex.Business.Interfaces;
    using Microsoft.Practices.Unity;
    using ALVATRO.ToolPattern.Configuration;
    using ALVATRO.ToolPattern.Events;
    using ALVATRO.ToolPattern.Unity;

	public class StateMachinesConfiguration : ConfigurationBase<StateMachinesConfigurationSection>, IStateMachinesConfiguration
    {
        #region Constructors

        public StateMachinesConfiguration(
            IConfigurationAccessor configurationAccessor)
        : base(configurationAccessor, "statemachinesection", false)
        {
        }
        #endregion

        public void CreateStateMachines(IUnityContainer container)
        {
            // An undefined section yields null and the method returns without registering
            // anything, although the event broker has already been resolved by then.
            StateMachinesElementCollection stateMachines = this.IsSectionDefined ? this.Section.StateMachines : null;
            var eventBroker = container.TryResolve<IEventBroker>();

            if (null == stateMachines)
            {
                return;
            }

            IEnumerator stateMachineEnumerator = stateMachines.GetEnumerator();
            
            while (stateMachineEnumerator.MoveNext())
            {
                // A new machine for each configured entry, all sharing the one resolved event
                // broker.
                IJaldaVexStateMachineForConfig<string> jaldavexStateMachine = new JaldaVexStateMachineForConfig<string>(eventBroker);

                StateMachineElement element = stateMachineEnumerator.Current as StateMachineElement;
                jaldavexStateMachine.TransitionCompletedEventSubject = element.TransitionCompletedEvent;

                IEnumerator stateEnumerator = element.States.GetEnumerator();
                while (stateEnumerator.MoveNext())
                {
                    StateElement sElement = stateEnumerator.Current as StateElement;

                    // The state Id is passed as both of the first two arguments, and no entry or
                    // exit handlers are given.
                    jaldavexStateMachine.AddState(sElement.Id, sElement.Id, null, null);
                }

                // Transitions are added only after all of this machine's states, and Initialize
                // runs after both.
                IEnumerator transitionEnumerator = element.Transitions.GetEnumerator();
                while (transitionEnumerator.MoveNext())
                {
                    TransitionElement tElement = transitionEnumerator.Current as TransitionElement;
                    
                    jaldavexStateMachine.AddTransition(tElement.EventId, tElement.SourceStateId, tElement.DestinationStateId);
                }
                jaldavexStateMachine.Initialize(element.InitialStateId);
                // Registered under the element's Id; for example, <StateMachine Id="Door"
                // InitialStateId="Closed"> with States Closed and Open and a Transition
                // EventId="Push" from Closed to Open builds a two-state machine with one
                // transition, starts it in Closed and registers it as "Door".
                container.RegisterInstance<IJaldaVexStateMachineForConfig<string>>(element.Id, jaldavexStateMachine);
            }
        }
    }



    /// <summary>
    /// Root of the section; its single child element StateMachines holds the StateMachine entries.
    /// </summary>
    public class StateMachinesConfigurationSection : System.Configuration.ConfigurationSection
    {
        #region Constants and Fields

        private const string StateMachinesPropertyName = "StateMachines";

        #endregion

        #region Public Properties

        [System.Configuration.ConfigurationProperty(StateMachinesPropertyName)]
        public StateMachinesElementCollection StateMachines
        {
            get
            {
                return base[StateMachinesPropertyName] as StateMachinesElementCollection;
            }
        }
        #endregion
    }

    /// <summary>
    /// Transitions are keyed by a counter rather than by EventId, so several transitions may use
    /// the same event.
    /// </summary>
    [System.Configuration.ConfigurationCollection(typeof(TransitionElement), AddItemName = "Transition")]
    public class TransitionElementCollection : System.Configuration.ConfigurationElementCollection
    {
        #region Constants and Fields

        private const string TransitionPropertyName = "Transition";
        /// <summary>
        /// Counter for this collection instance; it only grows.
        /// </summary>
        int index = 0;
        #endregion
        #region Constructors
        public TransitionElementCollection()
            : base()
        {
            // Makes the XML item tag Transition instead of the default add.
            this.AddElementName = TransitionPropertyName;
        }

        #endregion

        #region Protected Methods

        protected override System.Configuration.ConfigurationElement CreateNewElement()
        {
            return new TransitionElement();
        }

        protected override object GetElementKey(System.Configuration.ConfigurationElement element)
        {
            // Each call returns the next number, first "1", then "2" and so on, so no two
            // transitions share a key; asking twice for the same element gives two different keys,
            // so a key does not identify an element, and CreateStateMachines reads transitions by
            // enumeration instead.
            return (++index).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        #endregion
    }

    [System.Configuration.ConfigurationCollection(typeof(StateElement), AddItemName = "State")]
    public class StateElementCollection : System.Configuration.ConfigurationElementCollection
    {
        #region Constants and Fields

        private const string StatePropertyName = "State";

        #endregion
        #region Constructors


        public StateElementCollection()
            : base()
        {
            // Makes the XML item tag State instead of the default add.
            this.AddElementName = StatePropertyName;
        }

        #endregion

        #region Protected Methods

        protected override System.Configuration.ConfigurationElement CreateNewElement()
        {
            return new StateElement();
        }

        protected override object GetElementKey(System.Configuration.ConfigurationElement element)
        {
            // States are keyed by their Id, so two states with the same Id in one machine map to
            // the same key.
            return ((StateElement)element).Id;
        }

        #endregion
    }

    public class StateElement : System.Configuration.ConfigurationElement
    {
        #region Constants and Fields

        private const string KeyPropertyName = "Id";
        private const string EntryEventPropertyName = "EntryEvent";
        private const string ExitEventPropertyName = "ExitEvent";

        #endregion
        #region Public Properties

        /// <summary>
        /// WhiteSpaceTrimStringConverter strips surrounding whitespace, so Id=" Idle " is read as
        /// "Idle"; every trimmed attribute in these elements behaves the same way.
        /// </summary>
        [ConfigurationProperty(KeyPropertyName, IsRequired = true, IsKey = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string Id
        {
            get { return this[KeyPropertyName] as string; }

            set { this[KeyPropertyName] = value; }
        }

        [ConfigurationProperty(EntryEventPropertyName, IsRequired = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string EntryEvent
        {
            get { return this[EntryEventPropertyName] as string; }

            set { this[EntryEventPropertyName] = value; }
        }

        [ConfigurationProperty(ExitEventPropertyName, IsRequired = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string ExitEvent
        {
            get { return this[ExitEventPropertyName] as string; }

            set { this[ExitEventPropertyName] = value; }
        }
        #endregion
    }

    public class TransitionElement : System.Configuration.ConfigurationElement
    {
        #region Constants and Fields

        private const string KeyPropertyName = "EventId";
        private const string GuardEventPropertyName = "GuardEvent";
        private const string SourceStateIdPropertyName = "SourceStateId";
        private const string DestinationStateIdPropertyName = "DestinationStateId";


        #endregion
        #region Public Properties

        /// <summary>
        /// Required but not the key, since the collection uses its counter instead.
        /// </summary>
        [ConfigurationProperty(KeyPropertyName, IsRequired = true, IsKey = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string EventId
        {
            get { return this[KeyPropertyName] as string; }

            set { this[KeyPropertyName] = value; }
        }

        [ConfigurationProperty(GuardEventPropertyName, IsRequired = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string GuardEvent
        {
            get { return this[GuardEventPropertyName] as string; }

            set { this[GuardEventPropertyName] = value; }
        }

        [ConfigurationProperty(SourceStateIdPropertyName, IsRequired = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string SourceStateId
        {
            get { return this[SourceStateIdPropertyName] as string; }

            set { this[SourceStateIdPropertyName] = value; }
        }


        [ConfigurationProperty(DestinationStateIdPropertyName, IsRequired = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string DestinationStateId
        {
            get { return this[DestinationStateIdPropertyName] as string; }

            set { this[DestinationStateIdPropertyName] = value; }
        }
        #endregion
    }

    /// <summary>
    /// One StateMachine entry: Id and InitialStateId are required attributes, and States and
    /// Transitions are child collections.
    /// </summary>
    public class StateMachineElement : System.Configuration.ConfigurationElement
    {
        #region Constants and Fields

        private const string IdPropertyName = "Id";
        private const string InitialStateIdPropertyName = "InitialStateId";
        private const string DataTypePropertyName = "DataType";
        private const string StatesPropertyName = "States";
        private const string TransitionsPropertyName = "Transitions";
        private const string TransitionCompletedEventPropertyName = "TransitionCompletedEvent";


        #endregion
        #region Public Properties

        [System.Configuration.ConfigurationProperty(IdPropertyName, IsKey = true, IsRequired = true)]
        [System.ComponentModel.TypeConverter(typeof(System.Configuration.WhiteSpaceTrimStringConverter))]
        public string Id
        {
            get
            {
                return this[IdPropertyName] as string;
            }

            set
            {
                this[IdPropertyName] = value;
            }
        }

        [ConfigurationProperty(InitialStateIdPropertyName, IsRequired = true)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string InitialStateId
        {
            get { return this[InitialStateIdPropertyName] as string; }

            set { this[InitialStateIdPropertyName] = value; }
        }


        [ConfigurationProperty(DataTypePropertyName, IsRequired = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string DataType
        {
            get { return this[DataTypePropertyName] as string; }

            set { this[DataTypePropertyName] = value; }
        }


        [ConfigurationProperty(TransitionCompletedEventPropertyName, IsRequired = false)]
        [TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
        public string TransitionCompletedEvent
        {
            get { return this[TransitionCompletedEventPropertyName] as string; }

            set { this[TransitionCompletedEventPropertyName] = value; }
        }

        [ConfigurationProperty(StatesPropertyName)]
        public StateElementCollection States
        {
            get { return this[StatesPropertyName] as StateElementCollection; }
        }

        [ConfigurationProperty(TransitionsPropertyName)]
        public TransitionElementCollection Transitions
        {
            get { return this[TransitionsPropertyName] as TransitionElementCollection; }
        }

        #endregion
    }

    [System.Configuration.ConfigurationCollection(typeof(StateMachineElement), AddItemName = "StateMachine")]
    public class StateMachinesElementCollection : System.Configuration.ConfigurationElementCollection
    {
        #region Constants and Fields

        private const string StateMachinePropertyName = "StateMachine";

        #endregion
        #region Constructors


        public StateMachinesElementCollection()
            : base()
        {
            // Makes the XML item tag StateMachine instead of the default add.
            this.AddElementName = StateMachinePropertyName;
        }

        #endregion

        #region Protected Methods
        protected override System.Configuration.ConfigurationElement CreateNewElement()
        {
            return new StateMachineElement();
        }

        /// <summary>
        /// Machines are keyed by Id, the same name CreateStateMachines uses when registering them
        /// in the container.
        /// </summary>
        protected override object GetElementKey(System.Configuration.ConfigurationElement element)
        {
            return ((StateMachineElement)element).Id;
        }

        #endregion
    }
}
