using System;
using System.Linq;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject RoleValidityDayDTO
    /// </summary>
    [DataContract]
    public class RoleValidityDayDTO
    {
        /// <summary>
        /// Gets or sets the role validity day id.
        /// </summary>
        /// <value>The role validity day id.</value>
        [DataMember]
        public Guid RoleValidityDayId { get; set; }

        /// <summary>
        /// Gets or sets the role validity id.
        /// </summary>
        /// <value>The role validity id.</value>
        [DataMember]
        public Guid RoleValidityId { get; set; }

        /// <summary>
        /// Gets or sets the day of week.
        /// </summary>
        /// <value>The day of week.</value>
        [DataMember]
        public byte DayOfWeek { get; set; }

        /// <summary>
        /// Gets or sets from time.
        /// </summary>
        /// <value>From time.</value>
        [DataMember]
        public DateTime FromTime { get; set; }

        /// <summary>
        /// Gets or sets to time.
        /// </summary>
        /// <value>To time.</value>
        [DataMember]
        public DateTime ToTime { get; set; }

        /// <summary>
        /// Gets or sets the type of the week.
        /// </summary>
        /// <value>The type of the week.</value>
        [DataMember]
        public byte WeekType { get; set; }
    }
}
