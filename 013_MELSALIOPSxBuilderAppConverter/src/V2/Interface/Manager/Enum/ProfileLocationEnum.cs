/*
 * Picks the location a profile query targets; IProfileManager defaults every such parameter to
 * ALL_WRITABLE_LOCATIONS.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Manager.Enum
{
    public enum ProfileLocationEnum
    {
        PROJECT_LOCATION,
        USER_WORKSPACE_LOCATION,
        INSTALLATION_LOCATION,
        ALL_WRITABLE_LOCATIONS,
    }
}
