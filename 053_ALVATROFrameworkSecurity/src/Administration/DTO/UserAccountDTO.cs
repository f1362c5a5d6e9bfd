using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject UserAccountDTO
    /// </summary>
    [DataContract]
    public class UserAccountDTO
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserAccountDTO"/> class.
        /// </summary>
        public UserAccountDTO()
        {
            // These defaults apply only to instances built in code. The data contract serializer
            // creates objects without running this constructor, so a received instance holds
            // whatever the message carried, or null when the member is absent. Code on the
            // receiving side cannot count on a non-null value here.
            Password = String.Empty;
            // The salt is initialised together with Password so both start in the same state. If
            // one of these defaults is removed, the other member still starts non-null, and any
            // code that treats them as a pair will see mixed states.
            PasswordSalt = String.Empty;
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember]
        public Guid UserId { get; set; }

        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the alternate password.
        /// </summary>
        /// <value>The alternate password.</value>
        [DataMember]
        public string AlternatePassword { get; set; }

        /// <summary>
        /// Gets or sets the online password.
        /// </summary>
        /// <value>The online password.</value>
        [DataMember]
        public string OnlinePassword { get; set; }

        /// <summary>
        /// Gets or sets the password format.
        /// </summary>
        /// <value>The password format.</value>
        [DataMember]
        public int PasswordFormat { get; set; }

        /// <summary>
        /// Gets or sets the password salt.
        /// </summary>
        /// <value>The password salt.</value>
        [DataMember]
        public string PasswordSalt { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        [DataMember]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        [DataMember]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is locked out.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is locked out; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsLockedOut { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value><c>true</c> if this instance is deleted; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>The comments.</value>
        [DataMember]
        public string Comments { get; set; }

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
        /// Gets or sets the last login date.
        /// </summary>
        /// <value>The last login date.</value>
        [DataMember]
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// Gets or sets the last password change date.
        /// </summary>
        /// <value>The last password change date.</value>
        [DataMember]
        public DateTime LastPasswordChangeDate { get; set; }

        /// <summary>
        /// Gets or sets the last lockout date.
        /// </summary>
        /// <value>The last lockout date.</value>
        [DataMember]
        public DateTime LastLockoutDate { get; set; }

        /// <summary>
        /// Gets or sets the last deactivation date.
        /// </summary>
        /// <value>The last deactivation date.</value>
        [DataMember]
        public DateTime LastDeactivationDate { get; set; }

        /// <summary>
        /// Gets or sets the failed password attempt count.
        /// </summary>
        /// <value>The failed password attempt count.</value>
        [DataMember]
        public int FailedPasswordAttemptCount { get; set; }

        /// <summary>
        /// Gets or sets the failed password attempt window start.
        /// </summary>
        /// <value>The failed password attempt window start.</value>
        [DataMember]
        public DateTime FailedPasswordAttemptWindowStart { get; set; }

        /// <summary>
        /// Gets or sets the failed password answer attempt count.
        /// </summary>
        /// <value>The failed password answer attempt count.</value>
        [DataMember]
        public int FailedPasswordAnswerAttemptCount { get; set; }

        /// <summary>
        /// Gets or sets the failed password answer attempt window start.
        /// </summary>
        /// <value>The failed password answer attempt window start.</value>
        [DataMember]
        public DateTime FailedPasswordAnswerAttemptWindowStart { get; set; }

        /// <summary>
        /// Gets or sets the associated role count.
        /// </summary>
        /// <value>The associated role count.</value>
        [DataMember]
        public int AssociatedRoleCount { get; set; }
    }
}
