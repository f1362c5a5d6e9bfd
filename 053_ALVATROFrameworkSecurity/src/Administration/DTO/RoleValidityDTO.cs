using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject RoleValidityDTO
    /// </summary>
    [DataContract]
    public class RoleValidityDTO
    {
        /// <summary>
        /// Gets or sets the role validity id.
        /// </summary>
        /// <value>The role validity id.</value>
        [DataMember]
        public Guid RoleValidityId { get; set; }

        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        [DataMember]
        public Guid RoleId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        [DataMember]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the role validity days.
        /// </summary>
        /// <value>The role validity days.</value>
        [DataMember]
        public RoleValidityDayDTO[] RoleValidityDays { get; set; }
    }
}
