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

        /// <summary>
        /// The names ProfileManager and its callers use for the same locations. Any and All
        /// search the project then the user workspace; LocalSelection, Project and
        /// CTRL_UNIT_PROFILE the project (where a control unit's profiles are kept); ToolDefault
        /// the user workspace, which holds the copy of the tool's shipped profiles, and so do
        /// STANDARD, System and EMBEDDED_OR_USER; Saved, SearchEngine and FileSystem look a
        /// profile up wherever it was saved.
        /// </summary>
        Any = ALL_WRITABLE_LOCATIONS,
        All = ALL_WRITABLE_LOCATIONS,
        Saved = ALL_WRITABLE_LOCATIONS,
        SearchEngine = ALL_WRITABLE_LOCATIONS,
        FileSystem = ALL_WRITABLE_LOCATIONS,
        LocalSelection = PROJECT_LOCATION,
        Project = PROJECT_LOCATION,
        CTRL_UNIT_PROFILE = PROJECT_LOCATION,
        ToolDefault = USER_WORKSPACE_LOCATION,
        STANDARD = USER_WORKSPACE_LOCATION,
        System = USER_WORKSPACE_LOCATION,
        EMBEDDED_OR_USER = USER_WORKSPACE_LOCATION,
    }
}
