namespace ALVATRO.Framework.Parameters.DomainModel
{
    using System;
    using ALVATRO.ToolPattern.Data;

    /// <summary>
    /// Defines a parameter value and its serialization.
    /// </summary>
    public class Value : IEntity<int>
    {
        #region Properties

        /// <summary>
        /// Id mirrors ID so the entity contract is met while ID stays settable for storage.
        /// </summary>
        public int Id
        {
            get { return ID; }
        }

        public int ID { get; set; }

        public int? ParameterID { get; set; }

        public int? ScopeID { get; set; }

        /// <summary>
        /// Foreign key to the stored ValueId row; ValueId below carries the same identity as an
        /// object.
        /// </summary>
        public int? ValueID { get; set; }

        /// <summary>
        /// Gets or sets the serialized value.
        /// </summary>
        public Byte[] SerializedValue { get; set; }

        /// <summary>
        /// Gets or sets the deserialized value.
        /// </summary>
        /// <remarks>
        /// Object value needs to be decrypted and deserialized from SerializedValue, by using a 
        /// IEncryptor implementation and a ISerializationHelper implementation.
        /// </remarks>
        public object ObjectValue { get; set; }

        /// <summary>
        /// Gets or sets the parameter which holds the value.
        /// </summary>
        public Parameter Parameter { get; set; }

        /// <summary>
        /// Gets or sets the scope which holds the value.
        /// </summary>
        public ScopeBase Scope { get; set; }

        /// <summary>
        /// Gets or sets the id that identifies this value, considering several aspects, from the user and process to plant, timestamp and eventually others.
        /// </summary>
        public ValueId ValueId { get; set; }

        #endregion

        #region Creation

        public Value() { }

        #endregion
    }
}
