/*
 * Reports read-only installation facts: the state, the package, the major and minor version and
 * the install path.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Unity
{
    /// <summary>
    /// Describes Unity installation
    /// </summary>
    public interface IUnityInstallationDetails
    {
        /// <summary>
        /// Both enums are declared in UnityStates in this namespace.
        /// </summary>
        UNITY_INSTALLATION_STATE UnityInstallationState { get; }
        UNITY_PACKAGE_INSTALLED UnityPackage        { get; }
        int UnityMajorVersion                       { get; }
        int UnityMinorVersion                       { get; }
        string UnityInstallPath                     { get; }
    }
}
