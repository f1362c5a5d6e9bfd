using System;
using System.Collections.Generic;
using MELSALIO.Common.Interface.Model;
using MELSALIO.PSxBuilder.Interface.Event;

namespace MELSALIO.PSxBuilder.Interface.Internal
{
    /// <summary>
    /// Interface for the State Machine implementation
    /// </summary>
    /// <typeparam name="StateEnum">A simple enumeration for the state of the state machine</typeparam>
    /// <typeparam name="TriggerEnum">A simple enumeration for the trigger for the state machine</typeparam>
    /// <typeparam name="SettingsModelSerializer">The settings model</typeparam>
    /// <typeparam name="DataModelSerializer">The data model</typeparam>
    public interface IStateMachine<StateEnum, TriggerEnum, SettingsModelSerializer, DataModelSerializer> : IEventPublisher
        where StateEnum : struct, IComparable, IFormattable, IConvertible
        where TriggerEnum : struct, IComparable, IFormattable, IConvertible
        where SettingsModelSerializer : class, IDataModel
        where DataModelSerializer : class, IDataModel
    {
        /// <summary>
        /// Gets the state of the state machine
        /// </summary>
        StateEnum State { get; }

        /// <summary>
        /// This method is used to initialize the state machine which is triggered after any instantiation
        /// </summary>
        void InitStateMachine();

        /// <summary>
        /// This method is used to call any trigger in order to send an evnet to the state machine thanks to the supervisor
        /// </summary>
        /// <param name="trigger">Trigger enumeration</param>
        /// <param name="parameters">parameters passed</param>
        bool SendTrigger(TriggerEnum trigger, Dictionary<string, object> parameters = null);

        /// <summary>
        /// Specific method to get the state in relation to the default state
        /// </summary>
        /// <param name="state">DefaultState enumeration</param>
        /// <returns>The enumeration value defined</returns>
        StateEnum GetState(DefaultState state);

        /// <summary>
        /// Specific method to get the trigger in relation to the default trigger
        /// </summary>
        /// <param name="trigger">DefaultTrigger enumeration</param>
        /// <returns>The enumeration value defined</returns>
        TriggerEnum GetTrigger(DefaultTrigger trigger);

        /// <summary>
        /// Gets or sets the associated settings model
        /// </summary>
        IModel<SettingsModelSerializer> SettingsModel { get; set; }

        /// <summary>
        /// Gets or sets the associated data model
        /// </summary>
        IModel<DataModelSerializer> DataModel { get; set; }
    }
}
