using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject PermissionDTO
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Design concern")]
    [DataContract]
    public class PermissionDTO
    {
        /// <summary>
        /// Gets or sets the permission id.
        /// </summary>
        /// <value>The permission id.</value>
        [DataMember]
        public Guid PermissionId { get; set; }

        /// <summary>
        /// Gets or sets the ets id.
        /// </summary>
        /// <value>The ets id.</value>
        [DataMember]
        public Guid EtsId { get; set; }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the order id.
        /// </summary>
        /// <value>The order id.</value>
        [DataMember]
        public int OrderId { get; set; }

        /// <summary>
        /// Gets or sets the name of the permission.
        /// </summary>
        /// <value>The name of the permission.</value>
        [DataMember]
        public string PermissionName { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>The default value.</value>
        [DataMember]
        public int DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the element is associated.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is associated; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsAssociated { get; set; }

        /// <summary>
        /// Gets or sets the type of the permission.
        /// </summary>
        /// <value>The type of the permission.</value>
        [DataMember]
        public PermissionTypeDTO PermissionType { get; set; }
    }
}
