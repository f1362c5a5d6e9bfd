/*
 * Wraps an ErrorEnum code and an optional context into an event that can be logged or passed to
 * the shared event manager. When no context is given, the constructor builds a default one that is
 * always valid and derives its error level from the prefix of the enum name. It also looks up
 * translations for both the code and the custom message. NewEventFormat converts the event into
 * the newer event type, choosing the message text and mapping the error level, and Raise hands
 * that result to the manager. EventContext and EventLocation carry the level, the predicates, the
 * publisher and the description the event reads.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using EventType = MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event.EventType;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.ErrorManagement
{
    /// <summary>
    /// All instances share the event manager and logger, which are read once from
    /// ApplicationContext when the type is initialized. If ApplicationContext is assigned later,
    /// these fields keep the earlier values.
    /// </summary>
    public class BuilderEvent : global::MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents.IBuilderEvent
    {
        #region Attribut

        /// <summary>
        /// The event context.
        /// </summary>
        private EventContext _EventContext;

        /// <summary>
        /// The event manager.
        /// </summary>
        private static MELSALIO.PSxBuilder.AppConverter.V2.Interface.Event.IEventManager _EventManager = ApplicationContext.EventManager;

        /// <summary>
        /// The logger.
        /// </summary>
        private static MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application.ILogger log = ApplicationContext.Logger;

        #endregion

        #region Property
        /// <summary>
        /// Builds a new event on every read. The message prefers the custom message, then the
        /// translation, then the location description; with no custom message and a missing
        /// translation, for example, the location text is used. ModuleName is the publisher name,
        /// which is null without a location.
        /// </summary>
        public V2.Interface.Event.IEvent NewEventFormat
        {
            get
            {
                Event.Event ev = new Event.Event(Event.Event.OneShot)
                {
                    Message = !string.IsNullOrEmpty(CustomMessage) ? CustomMessage : (string.IsNullOrEmpty(Translation) ? Location : Translation),
                    Family = "UserLog",
                    ModuleName = Publisher,
                    Duration = Event.Event.InfiniteDuration
                };

                // ERROR maps to Error, WARNING to Warning, NOTIFICATION to Recommendation, and any
                // other level to Information. The default label sits before the NOTIFICATION case,
                // but C# matches case labels by value, so where it sits doesn't change the result.
                switch (_EventContext.ErrorLevel)
                {
                    case ErrorLevelEnum.ERROR:
                        ev.Type = EventType.Error;
                        break;
                    case ErrorLevelEnum.WARNING:
                        ev.Type = EventType.Warning;
                        break;
                    default:
                        ev.Type = EventType.Information;
                        break;
                    case ErrorLevelEnum.NOTIFICATION:
                        ev.Type = EventType.Recommendation;
                        break;

                }
                return ev;
            }
        }


        /// <summary>
        /// The code this event was created with, whose name is also the resource key for
        /// Translation.
        /// </summary>
        public ErrorEnum Type
        {
            get; private set;
        }

        /// <summary>
        /// Text looked up in EventTranslations_EN under the name of Type. It is null when the key
        /// is missing and "no translation" when the lookup throws.
        /// </summary>
        public string Translation
        {
            get; private set;
        }

        /// <summary>
        /// Gets the error level of the event.
        /// </summary>
        public MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum.ErrorLevelEnum ErrorLevel
        {
            // Falls back to ERROR only when there is no context; both constructors always store
            // one.
            get
            {
                if (_EventContext != null)
                    return _EventContext.ErrorLevel;

                return MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum.ErrorLevelEnum.ERROR;
            }
        }

        /// <summary>
        /// Gets the Publisher of the event.
        /// </summary>
        public string Publisher
        {
            get
            {
                if (_EventContext != null && _EventContext.Location != null && _EventContext.Location.Publisher != null)
                    return _EventContext.Location.Publisher.EventPublisherName;

                return null;
            }
        }

        /// <summary>
        /// Gets the Location of the event.
        /// </summary>
        public string Location
        {
            get
            {
                if (_EventContext != null && _EventContext.Location != null)
                    return _EventContext.Location.Description;

                return null;
            }
        }

        /// <summary>
        /// Set once in the constructor. It holds either the resource text for customMessage, when
        /// that is a known key, or customMessage as given.
        /// </summary>
        private string _CustomMessage = null;
        /// <summary>
        /// Gets the custom message of the event.
        /// </summary>
        public string CustomMessage
        {
            get
            {
                return this._CustomMessage;
            }
        }

        /// <summary>
        /// Gets a value indicateing if the event is valid in a certain context and if it actually occured.
        /// </summary>
        public bool IsEventValid
        {
            // Both predicates must be set and both must return true, and they are evaluated again
            // on every read. The default context built by the constructor makes this true.
            get
            {
                if (_EventContext != null && _EventContext.IsThereContextMatch != null && _EventContext.IsEventOccuring != null)
                    return _EventContext.IsThereContextMatch() && _EventContext.IsEventOccuring();

                return false;
            }
        }

        #endregion

        #region Event method

        /// <summary>
        /// This method log event based on the error level with the log attribut from IEventPublisher.
        /// </summary>
        public void LogEvent()
        {
            // Writes a line of the form "NEW EVENT: <Type>: <text> in <Publisher> at <Location>",
            // where null parts print as empty text. The text is the custom message if set,
            // otherwise the translation.
            if (_EventContext != null)
            {
                string message = "NEW EVENT: " + Type.ToString() + ": " + (string.IsNullOrEmpty(CustomMessage) ? Translation : CustomMessage) + " in " + Publisher + " at " + Location;

                // Only ERROR and WARNING get their own log levels; NOTIFICATION and every other
                // level go to Debug.
                switch (_EventContext.ErrorLevel)
                {
                    case ErrorLevelEnum.ERROR:
                        log.Error(message);
                        break;
                    case ErrorLevelEnum.WARNING:
                        log.Warning(message);
                        break;
                    case ErrorLevelEnum.NOTIFICATION:
                        log.Debug(message);
                        break;
                    default:
                        log.Debug(message);
                        break;
                }
            }
            else
            {
                log.Debug(Type.ToString());
            }
        }

        /// <summary>
        /// Raise the event in the event manager.
        /// </summary>
        public void Raise()
        {
            // Without a manager the event isn't delivered anywhere, and only a debug note is
            // logged.
            if (_EventManager != null)
                _EventManager.Raise(NewEventFormat);
            else
                LogEventManagerShouldNotBeNull();
        }



        #endregion

        #region Private method


        private static void LogEventManagerShouldNotBeNull()
        {
            log.Debug("Event manager should not be null");
        }

        /// <summary>
        /// The message-only form uses NOTIFICATION_General_Purpose as the code, so without a
        /// context the level becomes NOTIFICATION.
        /// </summary>
        public BuilderEvent(string customMessage, EventContext eventContext = null) : this(ErrorEnum.NOTIFICATION_General_Purpose, eventContext, customMessage)
        {
        }
        /// <summary>
        /// A context passed in is used as given, including its ErrorLevel. Only the default context
        /// gets a level derived from the enum name.
        /// </summary>
        public BuilderEvent(ErrorEnum eventType, EventContext eventContext = null, string customMessage = null)
        {
            Type = eventType;

            if (eventContext == null)
            {
                eventContext = new EventContext
                {
                    IsEventOccuring = () => true,
                    IsThereContextMatch = () => true,
                    Location = null,
                    Context = null
                };

                // Maps the prefix of the enum name: ERROR to ERROR, WARNING to WARNING, and both
                // INFO and NOTIFICATION to NOTIFICATION. Any other name leaves ErrorLevel at the
                // enum's default value. For example, an INFO-prefixed code with no context becomes
                // a Recommendation in NewEventFormat and a Debug line in LogEvent.
                if (eventType.ToString().StartsWith("ERROR"))
                {
                    eventContext.ErrorLevel = ErrorLevelEnum.ERROR;
                }
                else if (eventType.ToString().StartsWith("WARNING"))
                {
                    eventContext.ErrorLevel = ErrorLevelEnum.WARNING;
                }
                else if (eventType.ToString().StartsWith("INFO"))
                {
                    eventContext.ErrorLevel = ErrorLevelEnum.NOTIFICATION;
                }
                else if (eventType.ToString().StartsWith("NOTIFICATION"))
                {
                    eventContext.ErrorLevel = ErrorLevelEnum.NOTIFICATION;
                }
            }

            _EventContext = eventContext;


            // ErrorEnum is emitted translated
            try
            {
                // A missing key returns null rather than throwing, so the fallback below covers
                // only a failing lookup.
                this.Translation = Resources.EventTranslations_EN.ResourceManager.GetString(this.Type.ToString());
            }
            catch
            {
                this.Translation = "no translation";
            }

            // Include custom message : the found item will be used as custom translation
            try
            {
                // A null or empty message skips the lookup and is stored as given. On a hit, the
                // resource is looked up twice, once to test it and once to store it.
                if (!(string.IsNullOrEmpty(customMessage)) && !(string.IsNullOrEmpty(Resources.EventTranslations_EN.ResourceManager.GetString(customMessage))))
                    _CustomMessage = Resources.EventTranslations_EN.ResourceManager.GetString(customMessage);
                else
                    _CustomMessage = customMessage;
            }
            catch
            {
                _CustomMessage = customMessage;
            }
        }
        #endregion
    }

    #region Event Context classes

    /// <summary>
    /// Context of a given event, no matter the instance of the event.
    /// </summary>
    public class EventContext
    {
        /// <summary>
        /// BuilderEvent reads this for both the new event type and the log level.
        /// </summary>
        public MELSALIO.PSxBuilder.AppConverter.V2.Interface.Enum.ErrorLevelEnum ErrorLevel
        {
            get; set;
        }

        /// <summary>
        /// BuilderEvent takes Publisher and Location from this, and it may be null.
        /// </summary>
        public EventLocation Location
        {
            get; set;
        }

        public Object Context
        {
            get; set;
        }

        /// <summary>
        /// IsEventValid combines this predicate with IsEventOccuring; if either is null, the event
        /// is invalid.
        /// </summary>
        public EventFunctionTemplate IsThereContextMatch
        {
            get; set;
        }

        public EventFunctionTemplate IsEventOccuring
        {
            get; set;
        }
    }

    /// <summary>
    /// Location of a given event, no matter the instance of the event.
    /// </summary>
    public class EventLocation
    {
        /// <summary>
        /// Its EventPublisherName becomes BuilderEvent.Publisher and the new event's ModuleName.
        /// </summary>
        public MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents.IEventPublisher Publisher
        {
            get; set;
        }

        public Object RootCause
        {
            get; set;
        }

        /// <summary>
        /// Shown as BuilderEvent.Location, and used as the new event's message when there is
        /// neither a custom message nor a translation.
        /// </summary>
        public string Description
        {
            get; set;
        }
    }

    #endregion
}
