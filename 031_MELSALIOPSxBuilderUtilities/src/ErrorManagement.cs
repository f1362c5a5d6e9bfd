/*
 * Keeps a fixed catalogue of known errors and warnings, plus a running list of the errors reported
 * during a session, and mirrors each reported error as an event in the application's event
 * manager. Callers get the one shared object through GetInstance, whose first call creates it and
 * captures ApplicationContext.EventManager. Errors come in either by id, looked up in ERROR_LIST
 * and raised with little more than the id, or as ready-made IError objects, raised with a full
 * EventContext built by SendEventToEventManager. CleanErrorList empties both the list and the
 * event manager. CleanErrorsFromFunction drops one function's errors and raises the rest again so
 * the two stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using MELSALIO.PSxBuilder.Interface.Manager.Enum;
using MELSALIO.PSxBuilder.Interface.Manager;
using MELSALIO.PSxBuilder.Interface.Event;
using MELSALIO.PSxBuilder.Utilities.Properties;
using MELSALIO.PSxBuilder.Resources;
using MELSALIO.Common.Interface.Event;
using MELSALIO.Common.Interface.Application;
using MELSALIO.Common.Utilities;


namespace MELSALIO.PSxBuilder.Utilities
{
	// The function names below are this assembly's resources; the namespace MELSALIO.PSxBuilder.Resources would hide them.
	using Resources = MELSALIO.PSxBuilder.Utilities.Properties.Resources;

	/// <summary>
	/// Manage Functional Error
	/// </summary>
	public class ErrorManagement: IErrorManager
	{
        /// <summary>
        /// Static, yet assigned in the private constructor, which GetInstance runs once, so it
        /// holds whatever ApplicationContext.EventManager was at the first GetInstance call. Every
        /// Raise and ClearAllEvents call below goes through it, so a null there makes those calls
        /// throw NullReferenceException.
        /// </summary>
        private static IEventManager _eventManager = null;
        /// <summary>
        /// Errors reported since the last clean, in order of arrival. Id-based adds put the shared
        /// catalogue object itself here, so one instance can appear several times, and an id
        /// missing from ERROR_LIST adds a null.
        /// </summary>
        private List<IError> _FunctionErrorList;
        static EventFunctionTemplate isThereAnInternalErr;
        static EventFunctionTemplate isThereAnUntypedErrorMessage;
		
		/// <summary>
		/// List of errors defined in Builder
		/// </summary>
		public static readonly List<IError> ERROR_LIST = new List<IError>() {

            new Error(ErrorEnum.ERROR_ID_INTERNAL_ERROR,                       ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_INTERNAL_ERR,		Resources.AUTO_CONFIGURATION_FUNCTION,	ErrorSeverityEnum.ERROR_BLOCKING),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_DISCRETE_IO,		        ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DISCRETE_IO,		Resources.AUTO_CONFIGURATION_FUNCTION,	ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
		    new Error(ErrorEnum.ERROR_ID_TOO_MANY_ANALOGIC_IO,		        ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_ANALOGIC_IO,		Resources.AUTO_CONFIGURATION_FUNCTION,	ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_ETHERNET_IO,		        ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_ETHERNET_IO,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
		    new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE,		            ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE,		        Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_ETHERNET_RACKS,  ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE_ON_ETHERNET_RACKS,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
		    new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_ON_REMOTE,	        ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE_ON_REMOTE,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
		    new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE,  ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE_FOR_CPU_ON_REMOTE,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
		    new Error(ErrorEnum.ERROR_ID_UNITYPRO_NOT_READY,	                ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_ID_UNITYPRO_NOT_READY,		    Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_SPARE_SLOT_PERCENT_TOO_BIG,         ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_SPARE_SLOT_PERCENT_TOO_BIG,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK,      ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE_BME_ON_LOCAL_RACK,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK,       ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_DEVICE_BME_ON_REMOTE_RACK,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT,     ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_ID_UNITY_CANNOT_CREATE_PROJECT,		    Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_NO_REMOTE_IO_FOR_SELECTED_CPU,            ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_NO_REMOTE_IO_FOR_SELECTED_CPU,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_MINIMUM_REMOTE_RACK_NUMBER_TOO_HIGH,ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_MINIMUM_REMOTE_RACK_NUMBER_TOO_HIGH,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_REMOTE_RACK,               ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_TOO_MANY_REMOTE_RACK,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_NO_POWER_SUPPLY_ENOUGH,             ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_NO_POWER_SUPPLY_ENOUGH,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
            new Error(ErrorEnum.ERROR_ID_DEVICE_NOT_ADDED_IN_UNITY_BECAUSE_NO_ALTERNATIVE_REFERENCE,   		ErrorLevelEnum.ERROR_CRITICAL,		    EventTranslations_EN.ERROR_MSG_DEVICE_NOT_ADDED_IN_UNITY_BECAUSE_NO_ALTERNATIVE_REFERENCE,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),

            new Error(ErrorEnum.ERROR_ID_TOO_MANY_MODULES,           ErrorLevelEnum.ERROR_CRITICAL,		   EventTranslations_EN.ERROR_MSG_TOO_MANY_MODULES_DEFINED,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_TOO_MANY_ASI_MODULES,       ErrorLevelEnum.ERROR_CRITICAL,		   EventTranslations_EN.ERROR_MSG_TOO_MANY_ASI_MODULES_DEFINED,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_UPPER_RACK_LIMIT_REACHED,           ErrorLevelEnum.ERROR_CRITICAL,		   EventTranslations_EN.ERROR_MSG_UPPER_RACK_LIMIT_REACHED,		Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),

            new Error(ErrorEnum.ERROR_ID_STB_ISLAND_LENGTH_TOO_LARGE,  ErrorLevelEnum.ERROR_CRITICAL,           EventTranslations_EN.ERROR_MSG_STB_ISLAND_LENGTH_TOO_LARGE,         Resources.V3_CONFIGURATOR_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_STB_TOO_MANY_CANOPEN_DEVICES, ErrorLevelEnum.ERROR_CRITICAL,           EventTranslations_EN.ERROR_MSG_STB_TOO_MANY_CANOPEN_DEVICES,        Resources.V3_CONFIGURATOR_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_STB_TOO_MANY_MODULES,         ErrorLevelEnum.ERROR_CRITICAL,           EventTranslations_EN.ERROR_MSG_STB_TOO_MANY_MODULES,        Resources.V3_CONFIGURATOR_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_STB_DEVICE_NOT_ALLOWED_FOR_NETWORK_INTERFACE,ErrorLevelEnum.ERROR_CRITICAL,     EventTranslations_EN.ERROR_MSG_STB_DEVICE_NOT_ALLOWED_FOR_NETWORK_INTERFACE,        Resources.V3_CONFIGURATOR_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),
            new Error(ErrorEnum.ERROR_ID_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED,   ErrorLevelEnum.ERROR_CRITICAL,           EventTranslations_EN.ERROR_MSG_STB_NO_INTER_SEGMENT_CABLE_CONFIGURED,        Resources.V3_CONFIGURATOR_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),


            new Error(ErrorEnum.WARNING_ID_UNKNOWN_TAG_IN_XML_FILE,		                    ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.ERROR_MSG_UNKNOWN_TAG_IN_XML_FILE,	                    Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
		    new Error(ErrorEnum.WARNING_ID_TOO_MANY_DEVICE,		            ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_TOO_MANY_DEVICE,		                Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
		    new Error(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK,   ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_LOCAL_RACK,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
		    new Error(ErrorEnum.WARNING_ID_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK,  ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_SPARESLOT_NOT_POSSIBLE_ON_REMOTE_RACK,	Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
		    new Error(ErrorEnum.WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY,	            ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_ID_DEVICE_NOT_ADDED_IN_UNITY,		        Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_INFO),
            new Error(ErrorEnum.WARNING_ID_RACK_NOT_ADDED_IN_UNITY,	            ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_ID_RACK_NOT_ADDED_IN_UNITY,		        Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_INFO),
            new Error(ErrorEnum.WARNING_ID_DROP_NOT_ADDED_IN_UNITY,                ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_DROP_NOT_ADDED_IN_UNITY,		        Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_INFO),
            new Error(ErrorEnum.WARNING_ID_DEVICE_DIS_NOT_ADDED_IN_LIST,               ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_DEVICE_DIS_NOT_ADDED_IN_LIST,		    Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_INFO),
            new Error(ErrorEnum.WARNING_ID_ALTERNATIVE_REFERENCE_OLDER_THAN_UNITY, ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_ALTERNATIVE_REFERENCE_OLDER_THAN_UNITY,Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_INFO),
            new Error(ErrorEnum.WARNING_ID_DEVICE_USED_FOR_SEVERAL_OPTIONS,        ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_DEVICE_USED_FOR_SEVERAL_OPTIONS,       Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
            new Error(ErrorEnum.WARNING_ID_DEVICE_NOT_IN_CATALOG,                  ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_DEVICE_NOT_IN_CATALOG,                 Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
            new Error(ErrorEnum.WARNING_ID_ETHERNET_RACK_IS_SELECTED,            ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_ETHERNET_RACK_IS_SELECTED,             Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
            new Error(ErrorEnum.WARNING_ID_SLOT_NOT_FREE_TO_ADD_DEVICE,                    ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_SLOT_NOT_FREE_TO_ADD_DEVICE,           Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),
            new Error(ErrorEnum.WARNING_ID_HIGHER_POWERSUPPLY_SELECTED,                    ErrorLevelEnum.ERROR_DEBUG,    EventTranslations_EN.WARNING_MSG_HIGHER_POWERSUPPLY_SELECTED,           Resources.AUTO_CONFIGURATION_FUNCTION,  ErrorSeverityEnum.ERROR_USER_POPUP),


            new Error(ErrorEnum.ERROR_ID_GENERIC_UNITY, ErrorLevelEnum.ERROR_CRITICAL,              EventTranslations_EN.ERROR_MSG_GENERIC_UNITY,           Resources.UNITY_DRIVER_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO),
		    new Error(ErrorEnum.ERROR_ID_GENERIC_UNITY_BLOCKING_WARNING,   ErrorLevelEnum.ERROR_CRITICAL,                                    EventTranslations_EN.ERROR_MSG_UNITY_BLOCKING_WARNING,  Resources.UNITY_DRIVER_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO),
           
            // XE1000
            new Error(ErrorEnum.ERROR_ID_GENERIC_NO_FREE_SLOT_FOR_XBE1000_MODULE, ErrorLevelEnum.ERROR_CRITICAL,               EventTranslations_EN.ERROR_MSG_NO_FREE_SLOT_FOR_XBE1000_MODULE,        Resources.GENERIC_FUNCTION, ErrorSeverityEnum.ERROR_USER_INFO),



            /** Error For Accessories */
		    new Error(ErrorEnum.ERROR_ID_GENERATION_ERR,   ErrorLevelEnum.ERROR_CRITICAL,      EventTranslations_EN.ERROR_MSG_GENERATION_ERR,		                Resources.ACCESSORIES_FUNCTION,    ErrorSeverityEnum.ERROR_BLOCKING),
		    new Error(ErrorEnum.ERROR_ID_NO_XAF,           ErrorLevelEnum.ERROR_WARNING,		EventTranslations_EN.ERROR_MSG_NO_CONFIGURATION_HAS_BEEN_GENERATED,	Resources.ACCESSORIES_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),


            /** Error for BOM */
			new Error(ErrorEnum.ERROR_ID_NO_ACCESSORIES,               ErrorLevelEnum.ERROR_WARNING,		EventTranslations_EN.ERROR_MSG_NO_ACCESSORY_HAS_BEEN_GENERATED,	Resources.BOM_FUNCTION,    ErrorSeverityEnum.ERROR_AVERTING_SOLUTION),

		};


        /// <summary>
        /// Lazily created single instance; the constructor is private, so GetInstance is the only
        /// way to obtain one.
        /// </summary>
        static private ErrorManagement _Instance = null;
        /// <summary>
        /// Get the unique instance of the error manager
        /// </summary>
        /// <returns></returns>
        static public IErrorManager GetInstance()
        {
            // The first call creates the instance; later calls skip this and reuse it, so the
            // event manager captured at that moment stays for the rest of the run.
            if (_Instance == null)
            {
                _Instance = new ErrorManagement();
            }
            // Returned as IErrorManager, so callers see only the interface members and not the
            // static catalogue helpers.
            return _Instance;
        }


        /// <summary>
        /// Private so that only GetInstance can build the object and all callers share one error
        /// list.
        /// </summary>
        private ErrorManagement()
		{
			// Starts empty; nothing from ERROR_LIST is copied in until a caller reports it.
			_FunctionErrorList = new List<IError>();
			// ApplicationContext must already hold its event manager here, because the value is
			// read once and never refreshed.
			_eventManager = ApplicationContext.EventManager;
		}

        #region IErrorFunction Members

        /// <summary>
        /// Remove all errors
        /// </summary>
        public void CleanErrorList()
		{
		    // The list is emptied before the events are cleared, so the in-memory list and the
		    // event manager end up in the same empty state.
		    _FunctionErrorList.Clear();
		    // Without this, events raised for the errors just removed would remain in the event
		    // manager after the list is empty.
		    _eventManager.ClearAllEvents();
		}


		/// <summary>
		/// get wanted error
		/// </summary>
		/// <param name="id">id of wanted error</param>
		/// <returns>error linked to id</returns>
		public IError GetErrorFromId(ErrorEnum id)
		{
			// Linear scan of the catalogue returning the first entry whose Id matches, or null
			// when the id is absent. For example, ERROR_ID_NO_ACCESSORIES yields the BOM_FUNCTION
			// entry with level ERROR_WARNING.
			return ERROR_LIST.Where(error => error.Id == id).FirstOrDefault();
		}


		/// <summary>
		/// add a error in list 
		/// </summary>
		/// <param name="id">of wanted error</param>
		public void AddErrorFromId(ErrorEnum id)
		{
			// The catalogue object is added as is, not copied, so adding the same id twice puts
			// the same instance in the list twice.
			_FunctionErrorList.Add(GetErrorFromId(id));


		    // The event is built from the id alone, unlike SetError, which sends a full
		    // EventContext carrying the level and message.
		    _eventManager.Raise(new BuilderEvent(id).NewEventFormat);
		}

		/// <summary>
		/// add a error in list 
		/// </summary>
		/// <param name="id">of wanted error</param>
		public void AddErrorFromId(ErrorEnum id, string Message)
		{
			// The catalogue entry is shared by every caller, so a custom message gets a new Error
			// below rather than a change to this object. If the id is not in ERROR_LIST, catalogueError
			// is null, and the non-null branch throws on catalogueError.Id.
			IError catalogueError = GetErrorFromId(id);
			// Only null selects the plain catalogue path below. An empty string still counts as a
			// custom message and replaces the catalogue text.
			if (Message != null)
			{
				
				// Id, Category, Location and Severity come from the catalogue; only the message
				// text differs, so CleanErrorsFromFunction still finds this error by its catalogue
				// Location.
				Error newError = new Error(catalogueError.Id,
									catalogueError.Category,
									Message,
									catalogueError.Location,
									catalogueError.Severity);
				_FunctionErrorList.Add(newError);


                // The custom text travels with the id in the event, so the event manager shows the
                // same message that the list entry holds.
                _eventManager.Raise(new BuilderEvent(id, null, Message).NewEventFormat);
			}
			else
			{
				// Same outcome as the single-argument overload: the shared catalogue entry goes in
				// and an id-only event is raised.
				_FunctionErrorList.Add(catalogueError); 
				_eventManager.Raise(new BuilderEvent(id).NewEventFormat);
            }
		}


		/// <summary>
		/// Return list of errors
		/// </summary>
		/// <returns>IError list</returns>
		public List<IError> GetErrorList()
		{
			// Returns the live list, not a copy, so a caller that adds or removes items changes
			// this manager's state without any event being raised or cleared.
			return _FunctionErrorList;
		}


		/// <summary>
		/// add an error in error list of function
		/// </summary>
		/// <param name="error">error object</param>
		public void SetError(IError error)
		{

			// Add the error in error list
			_FunctionErrorList.Add(error);

            // Raise the error on Eventmanager
            SendEventToEventManager(error);
		}

        /// <summary>
        /// Send event to event manager
        /// </summary>
        /// <param name="error"></param>
        void SendEventToEventManager(IError error)
        {
            // Builds a complete event context from the IError, so errors that never came from
            // ERROR_LIST can still be raised with their own level and text.
            EventContext eventContext = new EventContext();
            // The error's Category, an ErrorLevelEnum in the catalogue such as ERROR_CRITICAL or
            // ERROR_DEBUG, becomes the event's level.
            eventContext.ErrorLevel = error.Category;
            

            // A fresh EventLocation is needed before its properties can be set on the next lines.
            eventContext.Location = new EventLocation();
            // The as cast gives null instead of throwing when Location does not implement
            // IEventPublisher, so the Publisher can be null here.
            eventContext.Location.Publisher        = error.Location as  IEventPublisher;
            // The error's message becomes the location description, so a custom message passed
            // through SetError is what the event shows.
            eventContext.Location.Description      = error.Message;
            eventContext.Location.RootCause        = null;


            // need to initialize these function here because they are not set by default in constructor
            eventContext.IsEventOccuring        = new EventFunctionTemplate( delegate() { return true; } );
            // Like IsEventOccuring above, this always returns true, so no context check keeps the
            // event from being raised.
            eventContext.IsThereContextMatch    = new EventFunctionTemplate(delegate() { return true; });
            eventContext.Context = null;
            

            // Raised under the error's own Id, with the context built above in place of the
            // id-only form used by AddErrorFromId.
            _eventManager.Raise(new BuilderEvent(error.Id, eventContext).NewEventFormat);

        }


		/// <summary>
		/// add an error in error list of function
		/// </summary>
		/// <param name="errorList">error objects</param>
		public void SetError(List<IError> errorList)
		{
			// Add the error in error list
			_FunctionErrorList.AddRange(errorList);

			// Events are raised in list order after the whole range has been added, one
			// SendEventToEventManager call per error.
			foreach (IError error in errorList)
			{
				// Raise the error on Eventmanager
				SendEventToEventManager(error);
			}
            
		}

		/// <summary>
		///  function to clean all error in error list from a specified function
		/// </summary>
		/// <param name="functionName"> name of the function</param>
		public void CleanErrorsFromFunction(string functionName)
		{
			// The loop runs from the end so that a removal only shifts items that have already
			// been visited and none is skipped.
			for (int i = _FunctionErrorList.Count - 1; i >= 0; i--)
			{
				// On a List this is plain indexed access, so each step reads the item currently at
				// index i.
				IError error = _FunctionErrorList.ElementAt(i);
				// The match uses Equals on the stored Location against the name given, so for
				// example a list holding entries for AUTO_CONFIGURATION_FUNCTION and BOM_FUNCTION
				// keeps only the BOM_FUNCTION entries when called with
				// AUTO_CONFIGURATION_FUNCTION.
				if (error.Location.Equals(functionName))
				{
				    // Remove deletes the first item equal to this one, which may sit before index
				    // i when the same catalogue instance was added more than once; that earlier
				    // copy has the same Location and matches too.
				    _FunctionErrorList.Remove(error);
				}
			}

            // Clears every event in the event manager, including those raised for other functions,
            // then raises again the errors that stay in _FunctionErrorList so the list and the
            // event manager agree.
            _eventManager.ClearAllEvents();
            // Survivors are raised again through SendEventToEventManager, so even errors first
            // added by id now come back with a full EventContext rather than the id-only event
            // they first had.
            foreach (IError remaining in _FunctionErrorList)
            {
                SendEventToEventManager(remaining);
            }
		}

	    #endregion
	}
}
