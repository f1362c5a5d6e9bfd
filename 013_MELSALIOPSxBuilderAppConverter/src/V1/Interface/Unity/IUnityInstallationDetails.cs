/*
 * Exposes what an installation check reports: a state value, a package value, major and minor
 * version numbers, and the install path.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Unity
{
public interface IUnityInstallationDetails
{
    UNITY_INSTALLATION_STATE UnityInstallationState { get;}

    UNITY_PACKAGE_INSTALLED UnityPackage { get; }

    int UnityMajorVersion { get; }

    int UnityMinorVersion { get; }

    string UnityInstallPath { get; }
}

    /// <summary>
    /// Both enums sit in the namespace itself, not inside the interface, despite the indentation.
    /// </summary>
    public enum UNITY_INSTALLATION_STATE
    {
        UNITY_NOT_INSTALLED,
        UNITY_V8_INSTALLED,
        UNITY_V8_1_INSTALLED,
        UNITY_V10_0_INSTALLED,
        UNITY_UPPER_INSTALLED
    }

    public enum UNITY_PACKAGE_INSTALLED
    {
        NO_UNITY,
        UNITY_S,
        UNITY_L,
        UNITY_XL,
        UNITY_XLS
    }
}
