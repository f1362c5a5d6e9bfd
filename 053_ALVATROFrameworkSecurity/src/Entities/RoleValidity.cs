namespace ALVATRO.Framework.Security.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using ToolPattern.Security.Entities;

    /// <summary>
    /// Role validity entity.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RoleValidity : IRoleValidityEntity
    {
        /// <summary>
        /// Gets or sets the role validity id.
        /// </summary>
        /// <value>
        /// The role validity id.
        /// </value>
        [DataMember]
        public Guid RoleValidityId { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>
        /// The role id.
        /// </value>
        [DataMember]
        public Guid RoleId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="RoleValidity"/> is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if active; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>
        /// The start date.
        /// </value>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>
        /// The end date.
        /// </value>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the validity days.
        /// </summary>
        /// <value>
        /// The validity days.
        /// </value>
        [DataMember]
        public ICollection<IRoleValidityDayEntity> ValidityDays { get; set; }
    }
}
