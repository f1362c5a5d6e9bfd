using System;
using System.Collections.Generic;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.OldEvents;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    /// <summary>
    /// Event dispatcher interface :
    /// - StateEnum           State type
    /// - TriggerEnum         Trigger type
    /// - SettingsModelSerializer  Actual AppSettings model type (class & interface)
    /// - DataModelSerializer      Actual AppData model type (class & interface)
    /// </summary>
    /// <remarks>
    /// The State machine implements a simple version of the State Machine Design that permits an implementation
    /// compliant for the PS3 AD operating sequences
    /// In addition, it includes the services for dispatching events to suscribers
    /// </remarks>
    public interface IStateMachine<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer> : IEventPublisher
                                        where StateEnum : struct, IComparable, IFormattable, IConvertible
                                        where TriggerEnum : struct, IComparable, IFormattable, IConvertible
                                        where SettingsModelSerializer : class, IDataModel
                                        where DataModelSerializer : class, IDataModel
    {
        #region Properties

        /// <summary>
        /// Returns the current state of the state machine
        /// </summary>
        StateEnum State { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize the state machine according the requirements
        /// </summary>
        void InitStateMachine();

        /// <summary>
        /// Send a trigger to the state to generate an action and to move in a new state
        /// </summary>
        /// <param name="trigger">Trigger to send to the state machine</param>
        /// <param name="parameters">Optional parameter transmitted to the destination state while enterring it</param>
        /// <returns></returns>
        bool SendTrigger(TriggerEnum trigger, Dictionary<String, object> parameters = null);

        /// <summary>
        /// Return the current state corresponding to to state type passed in parameter
        /// </summary>
        /// <param name="state">state type</param>
        /// <returns></returns>
        StateEnum GetState(DefaultState state);

        /// <summary>
        /// Return the current state corresponding to to trigger type passed in parameter
        /// </summary>
        /// <param name="trigger">trigger type</param>
        /// <returns></returns>
        TriggerEnum GetTrigger(DefaultTrigger trigger);
        #endregion

        #region Associated User Interface Models

        /// <summary>
        /// App Settings (Model of the business logic) as defined to meet the requirements of the user interface content
        /// Includes the connection to the File IO system (fileSettingsIO) delegated for saving/restoring settings within a file
        /// Note that this shall include the IPricingProfile as well for profile management feature
        /// </summary>
        IModel<SettingsModelSerializer> SettingsModel { get; set; }

        /// <summary>
        /// Project Data : modified by the user using the user interface. This is the interface of the "real model" of the business logic.
        /// </summary>
        IModel<DataModelSerializer> DataModel { get; set; }
        #endregion
    }

    /*************************************************/
}
