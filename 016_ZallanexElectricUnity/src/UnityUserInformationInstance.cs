/*
 * Exposes the container's UserInformation through the Unity wrapper interface. CultureLCID and the
 * name, session and machine strings pass straight to the base class. Role and operation-phase
 * values are translated case by case between the Unity enums and the container enums. Any value
 * outside the listed cases throws ApplicationException with a localized message.
 * GetValidOperationPhase casts its argument back to FDTVersion, asks the base class, and
 * translates the answer.
 */
using System;
using OEMFDTContainer.Runtime;
using Zallanex.Electric.Unity.Properties;

namespace Zallanex.Electric.Unity
{
    ///<summary>
    /// Implementation of IUnityUserInformation.
    ///
    ///OEMFDTContainer.Runtime.UserInformation wrapper.
    ///</summary>
    internal class UnityUserInformationInstance : UserInformation, IUnityUserInformationInstance
    {
        #region Methods
        #region IUnityUserInformationWrapper Membres

        void IUnityUserInformationWrapper.Dispose()
        {
            Dispose();
        }

        #region IUnityUserInformationWrapper properties

        int IUnityUserInformationWrapper.CultureLCID
        {
            get
            {
                return base.CultureLCID;
            }
            set
            {
                base.CultureLCID = value;
            }
        }

        string IUnityUserInformationWrapper.UserName
        {
            get
            {
                return UserName;
            }
            set
            {
                UserName = value;
            }
        }

        string IUnityUserInformationWrapper.SessionInfo
        {
            get
            {
                return SessionInfo;
            }
            set
            {
                SessionInfo = value;
            }
        }

        string IUnityUserInformationWrapper.MachineInfo
        {
            get
            {
                return MachineInfo;
            }
            set
            {
                MachineInfo = value;
            }
        }
        #endregion

        UnityUserRoleEnum IUnityUserInformationWrapper.UserRole
        {
            get
            {
                // Matching goes by case name, not by numeric value. A base role outside the five
                // listed, such as an undefined cast value, reaches default and throws.
                UserRoleEnum userRole = UserRole;
 
                switch(userRole)
                {
                    case UserRoleEnum.administrator: return UnityUserRoleEnum.administrator;
                    case UserRoleEnum.maintenanceEngineer: return UnityUserRoleEnum.maintenanceEngineer;
                    case UserRoleEnum.planningEngineer: return UnityUserRoleEnum.planningEngineer;
                    case UserRoleEnum.systemObserver: return UnityUserRoleEnum.systemObserver;
                    case UserRoleEnum.systemOperator: return UnityUserRoleEnum.systemOperator;
                    default:
                        throw new System.ApplicationException(string.Format(Resources.Err_Invalid_User_Role_Enum, userRole));
                }
            }

            set
            {
                // Mirror of the getter. An undefined value such as (UnityUserRoleEnum)99 throws
                // before the base UserRole is changed.
                switch(value)
                {
                    case UnityUserRoleEnum.administrator: UserRole = UserRoleEnum.administrator;break;
                    case UnityUserRoleEnum.maintenanceEngineer: UserRole = UserRoleEnum.maintenanceEngineer;break;
                    case UnityUserRoleEnum.planningEngineer: UserRole = UserRoleEnum.planningEngineer;break;
                    case UnityUserRoleEnum.systemObserver: UserRole = UserRoleEnum.systemObserver;break;
                    case UnityUserRoleEnum.systemOperator: UserRole = UserRoleEnum.systemOperator;break;
                    default:
                        throw new System.ApplicationException(string.Format(Resources.Err_Invalid_User_Role_Enum, value));
                }
            }
        }

        /// <summary>
        /// The wrapper interface exposes only a setter here. Each of the five Unity phases maps to
        /// the same-named container phase; anything else throws and leaves the base value
        /// unchanged.
        /// </summary>
        UnityOperationPhaseEnum IUnityUserInformationWrapper.OperationPhase
        {
            set
            {
                switch(value)
                {
                    case UnityOperationPhaseEnum.engineering: base.OperationPhase = OperationPhaseEnum.engineering;break;
                    case UnityOperationPhaseEnum.commissioning: base.OperationPhase = OperationPhaseEnum.commissioning;break;
                    case UnityOperationPhaseEnum.runtime: base.OperationPhase = OperationPhaseEnum.runtime;break;
                    case UnityOperationPhaseEnum.notSupported: base.OperationPhase = OperationPhaseEnum.notSupported;break;
                    case UnityOperationPhaseEnum.service: base.OperationPhase = OperationPhaseEnum.service;break;
                    default:
                        throw new System.ApplicationException(string.Format(Resources.Err_Invalid_User_Operation_Phase, value));
                }
            }
        }


        UnityOperationPhaseEnum IUnityUserInformationWrapper.GetValidOperationPhase(IUnityFdtVersionWrapper unityfdtversion)
        {
            // The argument must itself be an FDTVersion, such as UnityFdtVersionInstance. Any
            // other implementation makes this cast throw InvalidCastException. A null argument
            // casts to null and is caught by the check below.
            FDTVersion fdtversion = (FDTVersion)unityfdtversion;

            if(fdtversion == null)
            {
                throw new System.ApplicationException(string.Format(Resources.Err_Invalid_Param, "fdtversion"));
            }

            // The base class decides the phase from the given version; the switch only renames the
            // result.
            OperationPhaseEnum op = base.GetValidOperationPhase(fdtversion);
            switch(op)
            {
                case OperationPhaseEnum.engineering: return UnityOperationPhaseEnum.engineering;
                case OperationPhaseEnum.commissioning: return UnityOperationPhaseEnum.commissioning;
                case OperationPhaseEnum.runtime: return UnityOperationPhaseEnum.runtime;
                case OperationPhaseEnum.notSupported: return UnityOperationPhaseEnum.notSupported;
                case OperationPhaseEnum.service: return UnityOperationPhaseEnum.service;
                default:
                    throw new System.ApplicationException(string.Format(Resources.Err_Invalid_User_Operation_Phase, op));
            }
        }
        #endregion

        #region IDisposable Membres

        public virtual void Dispose()
        {
        }
        #endregion
        #endregion Methods
    }
}
