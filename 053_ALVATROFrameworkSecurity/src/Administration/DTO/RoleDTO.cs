using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject RoleDTO
    /// </summary>
    [DataContract]
    public class RoleDTO
    {
        /// <summary>
        /// Gets or sets the role id.
        /// </summary>
        /// <value>The role id.</value>
        [DataMember]
        public Guid RoleId { get; set; }

        /// <summary>
        /// Gets or sets the name of the role.
        /// </summary>
        /// <value>The name of the role.</value>
        [DataMember]
        public string RoleName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        /// <value>The create date.</value>
        [DataMember]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Gets or sets the last modification date.
        /// </summary>
        /// <value>The last modification date.</value>
        [DataMember]
        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is periodic validity active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is periodic validity active; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool PeriodicValidityActive { get; set; }

        /// <summary>
        /// Gets or sets the ets count.
        /// </summary>
        /// <value>The ets count.</value>
        [DataMember]
        public int ETSCount { get; set; }

        /// <summary>
        /// Gets or sets the associated user count.
        /// </summary>
        /// <value>The associated user count.</value>
        [DataMember]
        public int AssociatedUserCount { get; set; }

        /// <summary>
        /// Gets or sets the role validity.
        /// </summary>
        /// <value>The role validity.</value>
        [DataMember]
        public RoleValidityDTO RoleValidity { get; set; }
    }
}
