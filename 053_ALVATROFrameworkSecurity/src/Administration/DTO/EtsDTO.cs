using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject EtsDTO
    /// </summary>
    [DataContract]
    public class EtsDTO
    {
        /// <summary>
        /// Gets or sets the ets id.
        /// </summary>
        /// <value>The ets id.</value>
        [DataMember]
        public Guid EtsId { get; set; }

        /// <summary>
        /// Gets or sets the parent ets id.
        /// </summary>
        /// <value>The parent ets id.</value>
        [DataMember]
        public Guid? ParentEtsId { get; set; }

        /// <summary>
        /// Gets or sets the type of the ets.
        /// </summary>
        /// <value>The type of the ets.</value>
        [DataMember]
        public EtsTypeDTO EtsType { get; set; }


        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EtsDTO"/> is main.
        /// </summary>
        /// <value><c>true</c> if main; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Main { get; set; }

        /// <summary>
        /// Gets or sets the name of the ets.
        /// </summary>
        /// <value>The name of the ets.</value>
        [DataMember]
        public string EtsName { get; set; }

        /// <summary>
        /// Gets or sets the ets order id.
        /// </summary>
        /// <value>The ets order id.</value>
        [DataMember]
        public int? OrderId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember]
        public string Description { get; set; }
    }
}
