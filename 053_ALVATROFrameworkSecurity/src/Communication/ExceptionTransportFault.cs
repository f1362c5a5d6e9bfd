namespace ALVATRO.Framework.Security.Communication
{
    using System;
    using System.Runtime.Serialization;

    using ALVATRO.Framework.Security.Serialization;

    /// <summary>
    /// The detail of a fault message that carries an exception: the exception travels as the bytes
    /// of its binary serialization, so the client gets back an exception of the same type.
    /// </summary>
    [DataContract]
    public class ExceptionTransportFault
    {
        [DataMember]
        private Serialized<Exception, BinarySerializer> exception;

        public Exception Exception
        {
            get { return this.exception.Value; }
        }

        public ExceptionTransportFault(Exception exception)
        {
            ToolPattern.Requires.NotNull(exception, "exception");

            this.exception = new Serialized<Exception, BinarySerializer>(exception);
        }
    }
}
