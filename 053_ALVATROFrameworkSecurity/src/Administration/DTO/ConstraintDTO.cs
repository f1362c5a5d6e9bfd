using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject ConstraintDTO
    /// </summary>
    [DataContract]
    public class ConstraintDTO
    {
        /// <summary>
        /// Gets or sets the constraint id.
        /// </summary>
        /// <value>The constraint id.</value>
        [DataMember]
        public Guid ConstraintId { get; set; }

        /// <summary>
        /// Gets or sets the device type id.
        /// </summary>
        /// <value>The device type id.</value>
        [DataMember]
        public Guid DeviceTypeId { get; set; }

        /// <summary>
        /// Gets or sets the scope id.
        /// </summary>
        /// <value>The scope id.</value>
        [DataMember]
        public Guid? ScopeId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember]
        public Guid UserId { get; set; }

    }
}
