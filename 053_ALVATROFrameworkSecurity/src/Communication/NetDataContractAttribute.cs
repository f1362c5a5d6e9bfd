namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    /// <summary>
    /// Using this attribute instead may solve problems with serializing custom object using <see cref="NetDataContractSerializerOperationBehavior"/>.
    /// </summary>
    public sealed class NetDataContractAttribute : Attribute, IOperationBehavior
    {
        #region IOperationBehavior Members

        /// <summary>
        /// Not used.
        /// </summary>
        public void AddBindingParameters(OperationDescription description, System.ServiceModel.Channels.BindingParameterCollection parameters)
        {
        }

        /// <summary>
        /// Applies <see cref="NetDataContractSerializerOperationBehavior"/> on client side.
        /// </summary>
        public void ApplyClientBehavior(OperationDescription description, ClientOperation proxy)
        {
            // The same replacement runs on both sides, so client and service serialize the
            // operation the same way.
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        /// <summary>
        /// Applies <see cref="NetDataContractSerializerOperationBehavior"/> on server side.
        /// </summary>
        public void ApplyDispatchBehavior(OperationDescription description, DispatchOperation dispatch)
        {
            ReplaceDataContractSerializerOperationBehavior(description);
        }

        /// <summary>
        /// No validation needed.
        /// </summary>
        public void Validate(OperationDescription description)
        {
        }


        /// <summary>
        /// Searches for <see cref="DataContractSerializerOperationBehavior"/> and replaces it with <see cref="NetDataContractSerializerOperationBehavior"/>.
        /// </summary>
        /// <param name="description">The description.</param>
        private static void ReplaceDataContractSerializerOperationBehavior(OperationDescription description)
        {
            // The swap happens only while the DataContractSerializer behavior is present. A second
            // call finds none and adds nothing, so the operation keeps one serializer behavior.
            var dcsOperationBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (dcsOperationBehavior != null)
            {
                description.Behaviors.Remove(dcsOperationBehavior);
                description.Behaviors.Add(new NetDataContractSerializerOperationBehavior(description));
            }
        }
        #endregion
    }
}
