using System;
using System.Runtime.Serialization;

namespace ALVATRO.Framework.Security.Administration.DTO
{
    /// <summary>
    /// Represents the DataTransferObject ParametersDTO
    /// </summary>
    [DataContract]
    public class ParametersDTO
    {
        /// <summary>
        /// Gets or sets the parameters id.
        /// </summary>
        /// <value>The parameters id.</value>
        [DataMember]
        public Guid ParametersId { get; set; }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        [DataMember]
        public Guid? UserId { get; set; }

        /// <summary>
        /// Gets or sets the min inactivity period.
        /// </summary>
        /// <value>The min inactivity period.</value>
        [DataMember]
        public int MinInactivityPeriod { get; set; }

        /// <summary>
        /// Gets or sets the max login attempts.
        /// </summary>
        /// <value>The max login attempts.</value>
        [DataMember]
        public int MaxLoginAttempts { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is automatic account unlocking].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [is automatic account unlocking]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool AutoAccountUnlocking { get; set; }

        /// <summary>
        /// Gets or sets the locking period duration.
        /// </summary>
        /// <value>The locking period duration.</value>
        [DataMember]
        public int LockingPeriodDuration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ParametersDTO"/> is defaut password change required.
        /// </summary>
        /// <value><c>true</c> if password is to be changed; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool DefaultPasswordChangeRequired { get; set; }

        /// <summary>
        /// Gets or sets the password validation period.
        /// </summary>
        /// <value>The password validation period.</value>
        [DataMember]
        public int PasswordValidationPeriod { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ParametersDTO"/> is password can be reused.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if password can be reused; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool PasswordCanBeReused { get; set; }

        /// <summary>
        /// Gets or sets the password reused count.
        /// </summary>
        /// <value>The password reused count.</value>
        [DataMember]
        public int PasswordReusedCount { get; set; }

        /// <summary>
        /// Gets or sets the encryption algorithm.
        /// </summary>
        /// <value>The encryption algorithm.</value>
        [DataMember]
        public string EncryptionAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the authentication method.
        /// </summary>
        /// <value>The authentication method.</value>
        [DataMember]
        public string AuthenticationMethod { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ParametersDTO"/> is enable rights.
        /// </summary>
        /// <value><c>true</c> if enable rights; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool EnableRights { get; set; }

        /// <summary>
        /// Gets or sets the password complexity.
        /// </summary>
        /// <value>
        /// The password complexity as PasswordComplexity
        /// </value>
        [DataMember]
        public int PasswordComplexity { get; set; }

        /// <summary>
        /// Gets or sets the password attempts timer.
        /// </summary>
        /// <value>The password attempts timer.</value>
        [DataMember]
        public int? PasswordAttemptsTimer { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ParametersDTO"/> is allow user locking.
        /// </summary>
        /// <value><c>true</c> if allow user locking; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool AllowUserLocking { get; set; }

        /// <summary>
        /// Gets or sets the log and monitoring standard.
        /// </summary>
        /// <value>The log and monitoring standard.</value>
        [DataMember]
        public int LogAndMonitoringStandard { get; set; }

        /// <summary>
        /// Gets or sets the syslog server IP.
        /// </summary>
        /// <value>The syslog server IP.</value>
        [DataMember]
        public string SyslogServerIp { get; set; }

        /// <summary>
        /// Gets or sets the syslog server port.
        /// </summary>
        /// <value>The syslog server port.</value>
        [DataMember]
        public int SyslogServerPort { get; set; }

        /// <summary>
        /// Gets or sets the snmp client IP.
        /// </summary>
        /// <value>The snmp client IP.</value>
        [DataMember]
        public string SnmpClientIp { get; set; }
    }
}
