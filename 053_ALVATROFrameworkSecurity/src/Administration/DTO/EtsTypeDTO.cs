using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject EtsTypeDTO
    /// </summary>
    [DataContract]
    public class EtsTypeDTO
    {
        /// <summary>
        /// Gets or sets the ets type id.
        /// </summary>
        /// <value>The ets type id.</value>
        [DataMember]
        public Guid EtsTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the ets type.
        /// </summary>
        /// <value>The name of the ets type.</value>
        [DataMember]
        public string EtsTypeName { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }
    }
}
