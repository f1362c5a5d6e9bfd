/*
 * Places where profiles are looked up; the profile manager methods use ALL_WRITABLE_LOCATIONS as
 * their default location argument.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Manager.Enum
{
    public enum ProfileLocationEnum
    {
        #region enums

        PROJECT_LOCATION,
        USER_WORKSPACE_LOCATION,
        INSTALLATION_LOCATION,
        ALL_WRITABLE_LOCATIONS,

        #endregion
    }
}
