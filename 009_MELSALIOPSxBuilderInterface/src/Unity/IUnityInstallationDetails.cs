namespace MELSALIO.PSxBuilder.Interface.Unity
{
    public interface IUnityInstallationDetails
    {
        UNITY_INSTALLATION_STATE UnityInstallationState { get; }
        UNITY_PACKAGE_INSTALLED UnityPackage { get; }
        int UnityMajorVersion { get; }
        int UnityMinorVersion { get; }
        string UnityInstallPath { get; }
    }

    /// <summary>
    /// Values follow declaration order from 0, so default(UNITY_INSTALLATION_STATE) is
    /// UNITY_NOT_INSTALLED.
    /// </summary>
    public enum UNITY_INSTALLATION_STATE
    {
        UNITY_NOT_INSTALLED,
        UNITY_V8_1_INSTALLED,
        UNITY_V10_0_INSTALLED,
        UNITY_V11_0_INSTALLED,
        UNITY_UPPER_INSTALLED,
        /// <summary>
        /// An accepted version without a state of its own (08.00, or one between the named versions).
        /// </summary>
        UNITY_NOT_HANDLED
    }

    /// <summary>
    /// Describe the Unity Package
    /// </summary>
    public enum UNITY_PACKAGE_INSTALLED
    {
        /// <summary>
        /// NO_UNITY is 0 and so the value of an unset field.
        /// </summary>
        NO_UNITY,
        UNITY_S,
        UNITY_L,
        UNITY_XL,
        UNITY_XLS
    }
}
