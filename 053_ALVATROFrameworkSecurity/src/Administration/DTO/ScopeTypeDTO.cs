using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject ScopeTypeDTO
    /// </summary>
    [DataContract]
    public class ScopeTypeDTO
    {
        /// <summary>
        /// Gets or sets the scope type id.
        /// </summary>
        /// <value>The scope type id.</value>
        [DataMember]
        public Guid ScopeTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the scope type.
        /// </summary>
        /// <value>The name of the scope type.</value>
        [DataMember]
        public string ScopeTypeName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }
    }
}
