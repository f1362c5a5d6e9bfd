/*
 * Forwards container log events to a listener supplied from outside. Both LogEvent overloads end
 * in the four-argument one; the three-argument form passes null parameters. The event type is
 * translated first, then LogEvent_2 is called on the listener. After Dispose releases the listener
 * and clears the field, any further LogEvent throws ApplicationException.
 */
using System;
using System.Runtime.InteropServices;
using Zallanex.Electric.Unity.Properties;
using OEMFDTContainer.Runtime.Callbacks;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// Implementation of IUnityLogEventListenerInterface.
    ///</summary>
    public class UnitytLogEventListenerInterface : IUnitytLogEventListenerInterface, ILogEventListener
    {
        #region Attributes
        #region Members
        /// <summary>
        /// Mighty Unity log event listener instance received from the outside.
        /// </summary>
        public IUnityLogEventListenerWrapper m_unityLogEventListener;
        #endregion Members
        #endregion Attributes

        #region Constructors
        ///<summary>
        /// Creation constructor.
        ///</summary>
        ///<param name="unitylogeventlistener">An instance aimed to be used with OEMFDTContainer.Runtime dlls</param>
        public UnitytLogEventListenerInterface(IUnityLogEventListenerWrapper unitylogeventlistener) 
        {
            if (unitylogeventlistener == null)
            {
                throw new System.ArgumentNullException(string.Format(Resources.Err_Param_Null,
                        "IUnityLogEventListener unitylogeventlistener",
                        "UnitytLogEventListenerInterface constructor"));
            }

            m_unityLogEventListener = unitylogeventlistener;
            if(m_unityLogEventListener == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Param, "unitylogeventlistener"));
            }
        }
        #endregion Constructors

        #region Methods
        #region IUnitytLogEventListenerInterface Membres

        void IUnitytLogEventListenerInterface.Dispose()
        {
            Dispose();
        }
        #endregion

        #region ILogEventListener membres

        void ILogEventListener.LogEvent(LogEventTypeEnum eventType, string eventSource, string message)
        {
            ((ILogEventListener)this).LogEvent(eventType, eventSource, message, null);
        }

        void ILogEventListener.LogEvent(LogEventTypeEnum eventType, string eventSource, string message, string parameters)
        {
            // Becomes true after Dispose, since the constructor rejects a null listener.
            if(m_unityLogEventListener == null)
            {
                throw new System.ApplicationException(Resources.Err_Invalid_Log_Event_Listener_Callback);
            }

            // Translated before the call, so an unknown event type throws here and the listener is
            // never reached.
            UnityLogEventTypeEnum unityEventType = ConvertLogEventTypeEnum(eventType);

            try
            {
                // Exceptions from the listener are rethrown to the container that raised the log
                // event.
                m_unityLogEventListener.LogEvent_2(unityEventType, eventSource, message, parameters);
            }
            catch(Exception exception)
            {
                throw exception;
            }
        }
        #endregion

        /// <summary>
        /// Maps each of the six container event types to the same-named Unity type. Any other value
        /// throws ApplicationException naming the value.
        /// </summary>
        private UnityLogEventTypeEnum ConvertLogEventTypeEnum(LogEventTypeEnum eventType)
        {
            switch (eventType)
            {
                case LogEventTypeEnum.error: return UnityLogEventTypeEnum.error;
                case LogEventTypeEnum.exception: return UnityLogEventTypeEnum.exception;
                case LogEventTypeEnum.fdtInfo: return UnityLogEventTypeEnum.fdtInfo;
                case LogEventTypeEnum.info: return UnityLogEventTypeEnum.info;
                case LogEventTypeEnum.intern: return UnityLogEventTypeEnum.intern;
                case LogEventTypeEnum.warning: return UnityLogEventTypeEnum.warning;
                default:
                    throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Log_Event_Type_Enum, eventType));
            }
        }

        #region IDisposable

        public virtual void Dispose()
        {
            if(m_unityLogEventListener != null)
            {
                // Releases the COM reference and clears the field, so a repeated Dispose does
                // nothing and later log calls fail the null check.
                Marshal.ReleaseComObject(m_unityLogEventListener);
                m_unityLogEventListener = null;
            }
        }
        #endregion
        #endregion Methods
    }
}
