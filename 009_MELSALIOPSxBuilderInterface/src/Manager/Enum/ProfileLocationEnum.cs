namespace MELSALIO.PSxBuilder.Interface.Manager.Enum
{
    /// <summary>
    /// ALL_WRITABLE_LOCATIONS is the default for IProfileManager lookups. Installation profiles are
    /// left out unless INSTALLATION_LOCATION is passed.
    /// </summary>
    public enum ProfileLocationEnum
    {
        /// <summary>
        /// Profile in the project
        /// </summary>
        PROJECT_LOCATION = 0,

        /// <summary>
        /// Profile in the user workspace
        /// </summary>
        USER_WORKSPACE_LOCATION = 1,

        /// <summary>
        /// Profile in the installation
        /// </summary>
        INSTALLATION_LOCATION = 2,

        /// <summary>
        /// All profiles in a writable area (user workspace and project)
        /// </summary>
        ALL_WRITABLE_LOCATIONS = 3,
    }
}
