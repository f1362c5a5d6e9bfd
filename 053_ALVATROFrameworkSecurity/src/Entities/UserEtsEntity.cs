namespace ALVATRO.Framework.Security.Entities
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using ALVATRO.ToolPattern.Security.Entities;

    /// <summary>
    /// Defins user and ETS entity.
    /// </summary>
    [DataContract]
    public class UserEtsEntity : IUserEtsEntity
    {
        /// <summary>
        /// Gets or sets the user.
        /// </summary>
        [DataMember]
        public IUserEntity User
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a collection of IEtsEntity
        /// </summary>
        public ICollection<IEtsEntity> EtsCollection
        {
            get
            {
                // There is no setter, so callers add to this list in place. The data member is the
                // private field, so serialization reads and writes the field rather than this
                // property.
                return _etsCollection;
            }
        }

        /// <summary>
        /// The collection of IEtsEntity
        /// </summary>
        [DataMember]
        private ICollection<IEtsEntity> _etsCollection = new List<IEtsEntity>();
    }
}
