// Stand-in for the native licence-manager wrapper (LMBrickDotNetWrapper), written for this project. The real
// library talks to a licence server through a native brick that is not available here. This stand-in always
// refuses: the brick loads, but every call to the licence manager fails, so no licence is ever granted.
using System;

namespace LMBrickDotNetWrapper
{
    public enum EnumSwLicUriType
    {
        Account,
        Portal
    }

    public enum EnumActionType
    {
        Started,
        Progress,
        Completed,
        Failed
    }

    public delegate void LMLicenseServerExitCallHandler(string feature);

    public delegate int LMTransactionCallHandler(EnumActionType type, string info, int id);

    public struct CallbackHandlerStruct
    {
        public LMLicenseServerExitCallHandler LMLicenseServerExitCallHandlerPointer;
    }

    public struct FeatureInfo
    {
        public string FeatureName;
        public string FeatureVersion;
        public string ProductName;
        public string ProductVersion;
        public bool IsDetachedLicense;
        public bool IsExpiringLicense;
        public bool IsFloatingLicense;
        public bool IsFreeLicense;
        public bool IsTrialLicense;
        public string ExpirationDate;
        public string IssueDate;
        public string StartDate;
        public uint ExpirationInDays;
    }

    /// <summary>Loads the native licence brick.</summary>
    public sealed class CommonLoadBrick : IDisposable
    {
        public CommonLoadBrick(string productName, string productVersion, bool load)
        {
        }

        public bool IsInitialized
        {
            get { return true; }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The licence manager's calls; every one of them fails.</summary>
    public sealed class LMBrickWrapper : IDisposable
    {
        /// <summary>Error code answered by every call: no licence server.</summary>
        public const uint NoLicenseServer = 1;

        public LMBrickWrapper(string productName, string productVersion)
        {
        }

        public bool LMGetSwLicPortalUri(ref string uri, EnumSwLicUriType type) { return false; }
        public bool LMGetCustomerEmailFromRegistry(out string email) { email = null; return false; }
        public bool LMSetCustomerEmailInRegistry(string email) { return false; }
        public bool LMSetLanguage(uint language) { return false; }
        public bool LMGetJonasServicesUri(ref string uri) { return false; }

        public void LMGetErrorMessage(uint error, out string caption, out string message)
        {
            caption = "Licensing";
            message = "No licence server is available (error " + error + ").";
        }

        public uint LMInitJob(out uint job, ref CallbackHandlerStruct handlers) { job = 0; return NoLicenseServer; }
        public uint LMFreeJob(uint job) { return NoLicenseServer; }
        public uint LMActivateTrialLicense(uint job) { return NoLicenseServer; }
        public uint LMCheckoutFeature(uint job, string feature, string version) { return NoLicenseServer; }
        public uint LMCheckinFeature(uint job, string feature) { return NoLicenseServer; }
        public uint LMGetFeatureInfo(uint job, string feature, ref FeatureInfo info) { return NoLicenseServer; }
        public uint LMGetFeatureList(uint job, ref FeatureInfo[] features, ref uint count) { count = 0; return NoLicenseServer; }
        public uint LMGetCheckConnectivityTimeout(ref uint timeout) { return NoLicenseServer; }
        public uint LMLaunchLicenseManager(uint job, string arguments) { return NoLicenseServer; }
        public uint LMActivateFreeLicenseByWeb(uint job, string activationId, string email, bool silent, LMTransactionCallHandler callback) { return NoLicenseServer; }

        public void Dispose()
        {
        }
    }
}
