/*
 * User roles for IUnityUserInformationWrapper.UserRole, numbered from 1, so administrator=1 and
 * systemObserver=5.
 */
using System;
using System.Runtime.InteropServices;

namespace Zallanex.Electric.Unity
{
    [ComVisible(true)]
    [Guid("092FE1FD-C468-4306-88CE-65C69203CDA7")]
    public enum UnityUserRoleEnum
    {
        administrator = 1,
        planningEngineer,
        maintenanceEngineer, 
        systemOperator, 
        systemObserver
    }
}
