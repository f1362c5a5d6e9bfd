/*
 * Marks a contract event for publishing to clients and optionally names the EventConverter type
 * used for its args.
 */
using System;

namespace ALVATRO.ToolPattern.ServiceModel.Events
{
    [AttributeUsage(AttributeTargets.Event)]
    public sealed class ServiceEventAttribute : Attribute
    {
        private readonly Type converterType;

        public Type ConverterType
        {
            get { return converterType; }
        }

        public ServiceEventAttribute(Type converterType)
        {
            this.converterType = converterType;
        }

        /// <summary>
        /// Leaves ConverterType null, so the default converter is used for this event.
        /// </summary>
        public ServiceEventAttribute() { }
    }
}
