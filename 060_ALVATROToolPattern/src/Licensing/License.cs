/*
 * Guards the application's features with a native license manager reached through LMBrickWrapper.
 * Native objects are created only when a license element is configured and the license type is not
 * None. CheckoutStartup or ActivateStartup must first check out the configured startup feature;
 * only then can Checkout hand out further checkouts, all sharing the one current job. All shared
 * static state is guarded by sync. A one-shot timer re-acquires every checkout on a fresh job. A
 * server-exit callback marks checkouts broken and raises their Broken events on the thread pool.
 */
namespace ALVATRO.ToolPattern.Licensing
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.ConstrainedExecution;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;

    using ALVATRO.ToolPattern.Licensing.Configuration;
    using ALVATRO.ToolPattern.Logging;

    using LMBrickDotNetWrapper;

    using AlvatroEvents = ALVATRO.ToolPattern.Events;

    public static class License
    {
        private const uint DefaultLanguage = 1033;
        private const uint LicenseCategory = 14;
        /// <summary>
        /// Due time of the one-shot re-check timer in milliseconds; 300000 ms is five minutes.
        /// </summary>
        private const int CyclicCheckInterval = 300000;
        /// <summary>
        /// Native result codes compared with wrapper returns. Checkout treats the two "no license"
        /// codes as expected misses logged at debug level, and CheckoutStartup maps the trial codes
        /// to CheckoutResult values.
        /// </summary>
        private const uint LmErrorProductSaNoLicense = 0x80000200u;
        private const uint LmErrorProductSaNoMore = 0x8000020Fu;
        private const uint LmErrorNonetShutdown = 0x80000700u;
        private const uint LmErrorProductSaTrialNotAllowed = 0x80000800u;
        private const uint LmErrorActNoDiskTrial = 0x80000801u;
        private const uint LmErrorTrialAlreadyExpired = 0x80000802u;
        private const uint LmErrorActTrialNotAllowed = 0x80000803u;
        private const uint LmErrorTrialSystemVmNotAllowed = 0x80000804u;
        private const uint LmErrorActTrialAlreadyInUse = 0x80000805u;
        private const uint LmErrorProxyUsageNotLicensed = 0x800008FFu;
        private static readonly object sync = new object();
        /// <summary>
        /// Matches one or more consecutive characters of Environment.NewLine, so GetErrorMessage
        /// turns multi-line native text into a single line.
        /// </summary>
        private static readonly Regex regex = new Regex(string.Format("[{0}]+", Environment.NewLine), RegexOptions.Compiled);
        /// <summary>
        /// Weak references to each LicensedCheckout handed out, so a checkout the caller drops can
        /// still be collected and finalized, which checks it in. Dead entries are pruned by
        /// Checkouts. The startup checkout is held separately in startup.
        /// </summary>
        private static readonly List<WeakReference> checkouts = new List<WeakReference>();
        /// <summary>
        /// Single teardown hook; Terminate sets it to null after unhooking it from the AppDomain
        /// events.
        /// </summary>
        private static Disposable disposable = new Disposable();
        private static LicensingConfigurationSection section;
        private static StartupCheckout startup;
        private static CommonLoadBrick brick;
        private static LMBrickWrapper wrapper;
        /// <summary>
        /// Passed by ref to every LMInitJob so the native side can call OnLicenseServerExit.
        /// </summary>
        private static CallbackHandlerStruct handlers;
        /// <summary>
        /// Current native job, or null when none is open. Each checkout records the Job object it
        /// was made on. Reference identity against this field decides whether a check-in still
        /// calls the native side.
        /// </summary>
        private static Job job;
        /// <summary>
        /// Callbacks waiting for the running license manager to close; reset is non-null exactly
        /// while a launch is in flight.
        /// </summary>
        private static Action<bool> exit;
        private static ManualResetEvent reset;
        /// <summary>
        /// Callback passed to CheckoutStartup, taken and invoked once when a cyclic re-check fails.
        /// </summary>
        private static Action changed;
        private static Timer timer;

        /// <summary>
        /// Critical finalizer so Terminate still runs on finalization. The same instance also
        /// handles process exit, unhandled exceptions and the broker's event registered under
        /// LicenseSetting.Identifier.
        /// </summary>
        private class Disposable : CriticalFinalizerObject, IDisposable
        {
            ~Disposable()
            {
                this.Dispose();
            }

            internal void OnTerminate(object sender, EventArgs e)
            {
                this.Dispose();
            }

            public void Dispose()
            {
                License.Terminate();
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Double-checked lazy setup: the first read loads the configuration section and, when
        /// protected, wires the termination handlers and creates the native brick. section is
        /// assigned before Protected is read because Protected calls back into this getter; that
        /// nested call finds section set and returns without locking again.
        /// </summary>
        private static LicenseConfigurationElement LicenseElement
        {
            get
            {
                if (License.section == null)
                {
                    lock (License.sync)
                    {
                        if (License.section == null)
                        {
                            License.section = LicenseSetting.Configuration;

                            if (License.Protected)
                            {
                                AlvatroEvents.IEventBroker broker = ServiceProvider.GetService<AlvatroEvents.IEventBroker>();
                                broker.RegisterSubscriber(LicenseSetting.Identifier, License.disposable.OnTerminate);

                                AppDomain.CurrentDomain.ProcessExit += License.disposable.OnTerminate;
                                AppDomain.CurrentDomain.UnhandledException += License.disposable.OnTerminate;

                                License.brick = new CommonLoadBrick(License.section.ProductName, License.section.ProductVersion, true);
                                // The wrapper and the exit handler are created only when the brick
                                // initializes; otherwise an error is logged and wrapper stays
                                // null.
                                if (License.brick.IsInitialized)
                                {
                                    License.wrapper = new LMBrickWrapper(License.section.ProductName, License.section.ProductVersion);
                                    License.handlers = new CallbackHandlerStruct();
                                    License.handlers.LMLicenseServerExitCallHandlerPointer = OnLicenseServerExit;
                                }
                                else
                                {
                                    Logger.Error(LicenseCategory, Messages.LMBrickAlreadyInitialized, string.Empty, (Exception)null);
                                }
                            }
                        }
                    }
                }

                // Null when no license is configured, which makes Protected false.
                return License.section.License;
            }
        }

        public static LicenseType LicenseType
        {
            get
            {
                return LicenseSetting.LicenseType;
            }
        }

        /// <summary>
        /// True only with a configured license element and a license type other than None.
        /// Checkout, CheckoutStartup and the native-backed getters test this first and make no
        /// native call when it is false.
        /// </summary>
        private static bool Protected
        {
            get
            {
                return License.LicenseElement != null && License.LicenseType != LicenseType.None; 
            }
        }

        public static bool Trial
        {
            get
            {
                // False until a startup checkout exists; after that it reflects that checkout's
                // feature info.
                lock (License.sync)
                {
                    if (License.startup != null)
                    {
                        return License.startup.IsTrialLicense;
                    }
                }

                return false;
            }
        }

        private static string ActivationId
        {
            get
            {
                // Only the free-license configuration carries an activation id. Any other element
                // yields null, which makes CanActivate false and ActivateStartup throw.
                FreeLicenseConfigurationElement freeLicense = License.LicenseElement as FreeLicenseConfigurationElement;
                if (freeLicense == null)
                {
                    return null;
                }

                return freeLicense.ActivationId;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool CanActivate
        {
            get
            {
                return License.ActivationId != null;
            }
        }

        private static IEnumerable<FeatureCheckout> Checkouts
        {
            get
            {
                // Walks backwards so RemoveAt on a dead entry never shifts an index still to be
                // visited; live checkouts come out in reverse insertion order. The iterator
                // mutates checkouts while it runs, so every caller enumerates it under sync.
                for (int i = License.checkouts.Count - 1; i >= 0; i--)
                {
                    FeatureCheckout checkout = License.checkouts[i].Target as FeatureCheckout;
                    if (checkout != null)
                    {
                        yield return checkout;
                    }
                    else
                    {
                        License.checkouts.RemoveAt(i);
                    }
                }
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string AccountCreationUrl
        {
            get
            {
                string uri = null;
                if (License.Protected)
                {
                    lock (License.sync)
                    {
                        // Opens a job if none is open; if that fails, EnsureJob has already logged
                        // and null is returned.
                        if (License.EnsureJob())
                        {
                            if (License.wrapper.LMGetSwLicPortalUri(ref uri, EnumSwLicUriType.Account))
                            {
                                return uri;
                            }

                            Logger.Error(LicenseCategory, Messages.LMGetSwLicPortalUriError, string.Empty, (Exception)null);
                        }
                    }
                }

                return uri;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string CustomerEmail
        {
            get
            {
                string email = null;
                if (License.Protected)
                {
                    lock (License.sync)
                    {
                        if (License.EnsureJob())
                        {
                            if (License.wrapper.LMGetCustomerEmailFromRegistry(out email))
                            {
                                return email;
                            }

                            Logger.Error(LicenseCategory, Messages.LMGetCustomerEmailFromRegistryError, string.Empty, (Exception)null);
                        }
                    }
                }

                return email;
            }
        }

        /// <summary>
        /// Fills caption and message in the language of the application's UI culture when an
        /// Application is given. The wrapper falls back to DefaultLanguage when no application is
        /// passed or it rejects that culture's LCID.
        /// </summary>
        private static void GetErrorMessage(uint error, out string caption, out string message, Application application = null)
        {
            uint? language = null;

            if (application != null)
            {
                // Uses the UI culture of the application's dispatcher thread, which can differ
                // from the calling thread's culture when this runs on a timer or pool thread.
                language = (uint)application.Dispatcher.Thread.CurrentUICulture.LCID;
                if (!License.wrapper.LMSetLanguage(language.Value))
                {
                    Logger.Error(LicenseCategory, string.Format(Messages.LMSetLanguageError, language), string.Empty, (Exception)null);
                    language = null;
                }
            }

            if (!language.HasValue && !License.wrapper.LMSetLanguage(DefaultLanguage))
            {
                Logger.Error(LicenseCategory, string.Format(Messages.LMSetLanguageError, DefaultLanguage), string.Empty, (Exception)null);
            }

            License.wrapper.LMGetErrorMessage(error, out caption, out message);
        }

        /// <summary>
        /// Returns single-line log text, or null when the wrapper yields neither caption nor
        /// message, so callers fall back through ?? to their own formatted text. No Application is
        /// passed, so DefaultLanguage is selected.
        /// </summary>
        private static string GetErrorMessage(uint error)
        {
            string caption;
            string message;

            License.GetErrorMessage(error, out caption, out message);
            if (!string.IsNullOrEmpty(caption) || !string.IsNullOrEmpty(message))
            {
                string signal = string.Format(Messages.LMGetErrorMessage, caption, message);
                // Example: a message containing a line break, or a run of several, comes out with
                // each run replaced by one space.
                return License.regex.Replace(signal, " ");
            }

            return null;
        }

        /// <summary>
        /// Disposes the timer first so no re-check starts during teardown. It frees the job while
        /// the wrapper still exists, because FreeJob calls into it, and only then disposes wrapper
        /// and brick. Checkouts are forgotten without a native check-in; a later Dispose of one
        /// finds startup null or itself untracked and does nothing. Repeated calls find every field
        /// already null.
        /// </summary>
        private static void Terminate()
        {
            lock (License.sync)
            {
                if (License.timer != null)
                {
                    License.timer.Dispose();
                    License.timer = null;
                }

                License.FreeJob();

                Thread.MemoryBarrier();

                if (License.wrapper != null)
                {
                    License.wrapper.Dispose();
                    License.wrapper = null;
                }

                if (License.brick != null)
                {
                    License.brick.Dispose();
                    License.brick = null;
                }

                License.checkouts.Clear();
                License.startup = null;

                if (License.disposable != null)
                {
                    // Unhooks the AppDomain handlers so they do not start teardown again.
                    AppDomain.CurrentDomain.UnhandledException -= License.disposable.OnTerminate;
                    AppDomain.CurrentDomain.ProcessExit -= License.disposable.OnTerminate;
                    License.disposable = null;
                }
            }
        }

        /// <summary>
        /// Checks out the configured startup feature on a fresh job and arms the cyclic re-check.
        /// Throws when a startup checkout already exists. On failure, status stays
        /// default(CheckoutResult) unless a trial activation failed with a mapped code, giving
        /// TrialError or TrialVMError. errorCaption and errorMessage are set only by a failing
        /// native checkout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool CheckoutStartup(
            out ICheckout checkout,
            Action callback,
            out CheckoutResult status,
            out string errorCaption, out string errorMessage)
        {
            Requires.NotNull(callback, "callback");

            CheckoutResult? trialError = null;
            errorCaption = null;
            errorMessage = null;

            if (License.Protected)
            {
                lock (License.sync)
                {
                    License.VerifyStartup();
                    // Drops any job left from earlier calls so the checkout is made on a new job.
                    License.FreeJob();

                    if (License.EnsureJob())
                    {
                        // StartTrial activates a trial before the first checkout; AllowTrial,
                        // below, tries one only after a normal checkout has failed.
                        if (License.LicenseElement.StartTrial)
                        {
                            uint trialResult = License.wrapper.LMActivateTrialLicense(License.job.Value);
                            switch (trialResult)
                            {
                                case 0:
                                {
                                    // After a fresh trial activation, the EnsureJob below opens a
                                    // new job before the feature is checked out.
                                    License.FreeJob();
                                    break;
                                }
                                // An already active trial is not an error: the checkout below can
                                // still succeed on the current job.
                                case LmErrorActTrialAlreadyInUse:
                                {
                                    Logger.Debug(LicenseCategory, LogEventMap.MethodCall, License.GetErrorMessage(trialResult) ?? Messages.LMActivateTrialLicenseAlreadyActivated, string.Empty);
                                    break;
                                }
                                case LmErrorProductSaTrialNotAllowed:
                                case LmErrorActNoDiskTrial:
                                case LmErrorTrialAlreadyExpired:
                                case LmErrorActTrialNotAllowed:
                                case LmErrorProxyUsageNotLicensed:
                                {
                                    trialError = CheckoutResult.TrialError;
                                    Logger.Error(LicenseCategory, License.GetErrorMessage(trialResult) ?? string.Format(Messages.LMActivateTrialLicenseError, trialResult), string.Empty, (Exception)null);
                                    break;
                                }
                                case LmErrorTrialSystemVmNotAllowed:
                                {
                                    trialError = CheckoutResult.TrialVMError;
                                    Logger.Error(LicenseCategory, License.GetErrorMessage(trialResult) ?? string.Format(Messages.LMActivateTrialLicenseError, trialResult), string.Empty, (Exception)null);
                                    break;
                                }
                                // Any other code is logged for information only and leaves
                                // trialError unset.
                                default:
                                {
                                    Logger.Information(LicenseCategory, License.GetErrorMessage(trialResult) ?? string.Format(Messages.LMActivateTrialLicenseError, trialResult), string.Empty);
                                    break;
                                }
                            }
                        }

                        if (License.EnsureJob())
                        {
                            FeatureInfo info;
                            if (License.Checkout(License.LicenseElement.FeatureName, License.LicenseElement.FeatureVersion, License.job.Value, out info, out errorCaption, out errorMessage))
                            {
                                License.startup = new StartupCheckout(info, License.job);

                                // Only this path stores callback and arms the re-check timer.
                                License.CyclicCheck(callback);

                                checkout = License.startup;
                                status = CheckoutResult.Success;
                                return true;
                            }
                            else if (License.LicenseElement.StartTrial)
                            {
                                checkout = null;
                                // Example: StartTrial is set, activation returned
                                // LmErrorTrialSystemVmNotAllowed and checkout failed, so status is
                                // TrialVMError. Had activation returned 0, status would be
                                // default(CheckoutResult).
                                status = trialError.HasValue ? trialError.Value : default(CheckoutResult);
                                return false;
                            }
                            else
                            {
                                // Without StartTrial, a failed checkout can still be recovered by
                                // activating a trial now and checking out again.
                                if (License.LicenseElement.AllowTrial)
                                {
                                    uint error = License.wrapper.LMActivateTrialLicense(License.job.Value);
                                    if (error == 0)
                                    {
                                        License.FreeJob();
                                        if (License.EnsureJob() && License.Checkout(License.LicenseElement.FeatureName, License.LicenseElement.FeatureVersion, License.job.Value, out info, out errorCaption, out errorMessage))
                                        {
                                            License.startup = new StartupCheckout(info, License.job);

                                            checkout = License.startup;
                                            status = CheckoutResult.Success;
                                            return true;
                                        }
                                    }
                                    else if (error == LmErrorActTrialAlreadyInUse)
                                    {
                                        // A trial already in use is retried on the same job
                                        // without freeing it.
                                        if (License.Checkout(License.LicenseElement.FeatureName, License.LicenseElement.FeatureVersion, License.job.Value, out info, out errorCaption, out errorMessage))
                                        {
                                            License.startup = new StartupCheckout(info, License.job);

                                            checkout = License.startup;
                                            status = CheckoutResult.Success;
                                            return true;
                                        }
                                    }
                                    else if (error == LmErrorProductSaTrialNotAllowed ||
                                             error == LmErrorProxyUsageNotLicensed ||
                                             error == LmErrorActNoDiskTrial ||
                                             error == LmErrorActTrialNotAllowed ||
                                             error == LmErrorTrialAlreadyExpired)
                                    {
                                        trialError = CheckoutResult.TrialError;
                                    }
                                    else if (error == LmErrorTrialSystemVmNotAllowed)
                                    {
                                        trialError = CheckoutResult.TrialVMError;
                                    }

                                    // Reached whenever the trial fallback did not return,
                                    // including a successful activation followed by a failed
                                    // checkout.
                                    Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMActivateTrialLicenseError, error), string.Empty, (Exception)null);
                                }
                            }
                        }
                    }
                }
            }

            checkout = null;
            status = trialError.HasValue ? trialError.Value : default(CheckoutResult);
            return false;
        }

        private static void VerifyStartup()
        {
            if (License.startup != null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.StartupLicenseChecked);
            }
        }

        private static void CyclicCheck(Action callback)
        {
            License.changed = callback;

            TimerCallback targetCallback = License.OnCyclicCheck;
            // A period of -1 (Timeout.Infinite) makes the timer one-shot. OnCyclicCheck re-arms it
            // only after a successful pass, so passes never overlap.
            License.timer = new Timer(targetCallback, null, CyclicCheckInterval, -1);
        }

        /// <summary>
        /// Timer-thread entry; it does nothing once startup is gone. On failure the callback is
        /// taken and cleared under the lock so it fires at most once. It is invoked after the lock
        /// is released so caller code does not run while sync is held.
        /// </summary>
        private static void OnCyclicCheck(object state)
        {
            Action callback = null;
            lock (License.sync)
            {
                if (License.startup != null)
                {
                    // The old job is freed before CyclicCheck opens a new one, so every checkout
                    // is acquired again from scratch.
                    License.FreeJob();

                    if (License.CyclicCheck())
                    {
                        License.timer.Change(CyclicCheckInterval, -1);
                    }
                    else
                    {
                        callback = License.changed;
                        License.changed = null;
                    }
                }
            }

            if (callback != null)
            {
                callback.Invoke();
            }
        }

        /// <summary>
        /// Checks out the startup feature again, then each live licensed checkout, all on the new
        /// job, and moves each one's Job to it so later check-ins match the current job. Stops at
        /// the first failure and returns false. Checkouts not yet moved keep their old Job, so
        /// their later Dispose skips the native check-in.
        /// </summary>
        private static bool CyclicCheck()
        {
            string caption;
            string message;
            FeatureInfo info;
            if (License.EnsureJob() && License.Checkout(License.startup.FeatureName, License.startup.FeatureVersion, License.job.Value, out info, out caption, out message))
            {
                License.startup.Job = License.job;

                foreach (FeatureCheckout checkout in License.Checkouts)
                {
                    if (License.Checkout(checkout.FeatureName, checkout.FeatureVersion, License.job.Value, out info, out caption, out message))
                    {
                        checkout.Job = License.job;
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Discards the error text returned by the full overload.
        /// </summary>
        public static bool Checkout(string feature, string version, out ICheckout checkout)
        {
            string errorCaption;
            string errorMessage;
            return License.Checkout(feature, version, out checkout, out errorCaption, out errorMessage);
        }

        /// <summary>
        /// Needs a prior startup checkout, otherwise it throws. Returns false with a null checkout
        /// when unprotected, when no job opens or when the native checkout fails. A returned
        /// checkout shares the current job and is tracked only weakly.
        /// </summary>
        public static bool Checkout(string feature, string version, out ICheckout checkout, out string errorCaption, out string errorMessage)
        {
            Requires.NotNullOrEmpty(feature, "feature");
            Requires.NotNullOrEmpty(version, "version");

            errorCaption = null;
            errorMessage = null;

            if (License.Protected)
            {
                lock (License.sync)
                {
                    License.VerifyLicensed();

                    FeatureInfo info;
                    if (License.EnsureJob() && License.Checkout(feature, version, License.job.Value, out info, out errorCaption, out errorMessage))
                    {
                        checkout = new LicensedCheckout(info, License.job);

                        // Weak, so a caller who drops the checkout without disposing lets it be
                        // finalized, and the finalizer checks it in.
                        License.checkouts.Add(new WeakReference(checkout));
                        return true;
                    }
                }
            }

            checkout = null;
            return false;
        }

        /// <summary>
        /// Returns a non-trial checkout directly. A trial checkout or a failure raises the
        /// commercial-dialogs event instead. The result is whatever checkout the handlers leave in
        /// the event args: the trial checkout, or null on failure, unless they replace it. Returns
        /// true only when that is non-null.
        /// </summary>
        public static bool CheckoutWithCommercialDialogs(string feature, string version, string featureDisplayName, out ICheckout checkout)
        {
            string errorCaption;
            string errorMessage;

            if (License.Checkout(feature, version, out checkout, out errorCaption, out errorMessage))
            {
                if (!checkout.IsTrialLicense)
                {
                    return true;
                }
            }

            var args = new CommercialDialogsEventArgs(feature, version, featureDisplayName, checkout);
            LicenseSetting.OnCommercialDialogs(args);
            checkout = args.Checkout;
            return checkout != null;
        }

        private static void VerifyLicensed()
        {
            if (License.startup == null)
            {
                throw ExceptionBuilder.InvalidOperation(Messages.StartupLicenseNotChecked);
            }
        }

        /// <summary>
        /// Checks out one feature on the given job and reads its FeatureInfo. If that info is a
        /// trial, the job's feature list is searched for a non-trial entry with the same name and
        /// version, which then replaces info; if none exists, the trial info stays. "No license"
        /// and "no more licenses" are logged at debug level and leave the error strings null.
        /// </summary>
        private static bool Checkout(string feature, string version, uint job, out FeatureInfo info, out string errorCaption, out string errorMessage)
        {
            info = default(FeatureInfo);
            errorCaption = null;
            errorMessage = null;

            uint error = License.wrapper.LMCheckoutFeature(job, feature, version);
            if (error == 0)
            {
                error = License.wrapper.LMGetFeatureInfo(job, feature, ref info);
                if (error != 0)
                {
                    Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMGetFeatureInfoError, feature, version, error), string.Empty, (Exception)null);
                    return false;
                }

                if (info.IsTrialLicense)
                {
                    // count goes in as the array capacity and comes back as the number of entries
                    // filled, which bounds the search loop.
                    uint count = 300;
                    FeatureInfo[] licenses = new FeatureInfo[count];
                    error = License.wrapper.LMGetFeatureList(job, ref licenses, ref count);
                    if (error != 0)
                    {
                        Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMGetFeatureListError, feature, version, error), string.Empty, (Exception)null);
                        return false;
                    }

                    for (int i = 0; i < count; i++)
                    {
                        if (licenses[i].FeatureName == info.FeatureName && licenses[i].FeatureVersion == info.FeatureVersion && !licenses[i].IsTrialLicense)
                        {
                            info = licenses[i];
                            break;
                        }
                    }
                }

                return true;
            }
            else if (error == LmErrorProductSaNoLicense ||
                     error == LmErrorProductSaNoMore)
            {
                Logger.Debug(LicenseCategory, LogEventMap.MethodCall, License.GetErrorMessage(error) ?? string.Format(Messages.LMCheckoutFeatureError, feature, version, error), string.Empty);
            }
            else 
            {
                // The caller-facing text is fetched first in the UI language; the logging call
                // after it selects DefaultLanguage.
                License.GetErrorMessage(error, out errorCaption, out errorMessage, Application.Current);
                Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMCheckoutFeatureError, feature, version, error), string.Empty, (Exception)null);
            }

            return false;
        }

        /// <summary>
        /// Lazily opens the shared job, passing handlers so the native side can report a server
        /// exit; returns true when a job is open afterwards.
        /// </summary>
        private static bool EnsureJob()
        {
            if (License.job == null)
            {
                uint job;
                uint error = License.wrapper.LMInitJob(out job, ref License.handlers);
                if (error == 0)
                {
                    License.job = new Job(job);
                    return true;
                }
                else
                {
                    Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMInitJobError, error), string.Empty, (Exception)null);
                }

                return false;
            }

            return true;
        }

        private static void FreeJob()
        {
            if (License.job != null)
            {
                uint error = License.wrapper.LMFreeJob(License.job.Value);
                if (error != 0)
                {
                    Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMFreeJobError, error), string.Empty, (Exception)null);
                }

                // Cleared even when the native free fails, so the next EnsureJob always opens a
                // new handle.
                License.job = null;
            }
        }

        /// <summary>
        /// list[i] is the same object as checkouts[list.Count - 1 - i], because Checkouts yields in
        /// reverse after pruning. Example: live entries stored as A, B, C give list C, B, A; C at
        /// list index 0 sits at storage index 2. The native check-in is skipped when this
        /// checkout's job is no longer current.
        /// </summary>
        private static void Checkin(LicensedCheckout checkout)
        {
            lock (License.sync)
            {
                List<FeatureCheckout> list = new List<FeatureCheckout>(License.Checkouts);
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (object.ReferenceEquals(list[i], checkout))
                    {
                        if (object.ReferenceEquals(checkout.Job, License.job))
                        {
                            License.Checkin(checkout.FeatureName, License.job.Value);
                        }

                        License.checkouts.RemoveAt(list.Count - 1 - i);
                    }
                }
            }
        }

        /// <summary>
        /// Checking in the startup feature also frees the job, so every licensed checkout made on
        /// it becomes stale. Clearing startup makes later Checkout calls throw and ends the cyclic
        /// re-check.
        /// </summary>
        private static void Checkin(StartupCheckout checkout)
        {
            lock (License.sync)
            {
                if (object.ReferenceEquals(License.startup, checkout))
                {
                    if (object.ReferenceEquals(checkout.Job, License.job))
                    {
                        License.Checkin(checkout.FeatureName, License.job.Value);
                        License.FreeJob();
                    }

                    License.startup = null;
                }
            }
        }

        /// <summary>
        /// Failures are only logged; callers untrack the checkout regardless.
        /// </summary>
        private static void Checkin(string feature, uint job)
        {
            uint error = License.wrapper.LMCheckinFeature(job, feature);
            if (error != 0)
            {
                Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMCheckinFeatureError, feature, error), string.Empty, (Exception)null);
            }
        }

        /// <summary>
        /// Native callback for a license-server exit. The unlocked null test skips the lock when no
        /// job is open and is repeated under it. Marking every checkout with Job.Null lets
        /// RaiseBroken pick them out and makes later check-ins skip the native call. Raising is
        /// queued to the thread pool so handlers run off the callback thread and outside sync.
        /// </summary>
        private static void OnLicenseServerExit(string feature)
        {
            if (License.job != null)
            {
                lock (License.sync)
                {
                    if (License.job != null)
                    {
                        License.FreeJob();

                        List<FeatureCheckout> list = new List<FeatureCheckout>(License.Checkouts);
                        for (int i = list.Count - 1; i >= 0; i--)
                        {
                            list[i].Job = Job.Null;
                        }

                        if (License.startup != null)
                        {
                            License.startup.Job = Job.Null;
                        }
                    }
                }
            }

            // Queued even when no job was open.
            ThreadPool.QueueUserWorkItem(License.RaiseBroken, feature);
        }

        /// <summary>
        /// Under the lock, collects the checkouts of the named feature marked Job.Null, untracks
        /// them and clears startup if it matches. Broken is raised after the lock is released.
        /// Checkouts of other features stay tracked with Job.Null.
        /// </summary>
        private static void RaiseBroken(object state)
        {
            string feature = state as string;
            List<FeatureCheckout> list = new List<FeatureCheckout>();

            lock (License.sync)
            {
                List<FeatureCheckout> checkouts = new List<FeatureCheckout>(License.Checkouts);
                for (int i = 0; i < checkouts.Count; i++)
                {
                    if (checkouts[i].FeatureName == feature && checkouts[i].Job.Equals(Job.Null))
                    {
                        list.Add(checkouts[i]);
                        // Ascending i removes descending storage indices, so an earlier removal
                        // never shifts a later target.
                        License.checkouts.RemoveAt(checkouts.Count - 1 - i);
                    }
                }

                if (License.startup != null && 
                    License.startup.FeatureName == feature &&
                    License.startup.Job.Equals(Job.Null))
                {
                    list.Add(License.startup);
                    License.startup = null;
                }
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].OnBroken();
            }
        }

        /// <summary>
        /// Identity wrapper over a native job handle, compared by reference, so two Job objects
        /// holding equal values are still different jobs. Null is the sentinel that
        /// OnLicenseServerExit assigns.
        /// </summary>
        private class Job
        {
            internal static readonly Job Null = new Job(uint.MaxValue);

            private uint value;

            internal Job(uint value)
            {
                this.value = value;
            }

            internal uint Value
            {
                get
                {
                    return this.value;
                }
            }
        }

        /// <summary>
        /// Holds the feature info captured at checkout. Job is its only mutable state and is
        /// rewritten by re-checks and by server exit. Both subclasses check in alike from Dispose
        /// and from the finalizer.
        /// </summary>
        private abstract class FeatureCheckout : ICheckout
        {
            private Job job;
            private FeatureInfo info;

            internal FeatureCheckout(FeatureInfo info, Job job)
            {
                this.info = info;
                this.job = job;
            }

            ~FeatureCheckout()
            {
                this.Dispose(false);
            }

            internal Job Job
            {
                get 
                {
                    return this.job;
                }
                set
                {
                    this.job = value;
                }
            }

            public event EventHandler Broken;

            public string FeatureName 
            {
                get 
                {
                    return this.info.FeatureName;
                }
            }

            public string FeatureVersion 
            {
                get 
                {
                    return this.info.FeatureVersion;
                }
            }

            public string ProductName 
            {
                get 
                {
                    return this.info.ProductName;
                }
            }

            public string ProductVersion 
            {
                get 
                {
                    return this.info.ProductVersion;
                }
            }

            public bool IsDetachedLicense 
            {
                get 
                {
                    return this.info.IsDetachedLicense;
                }
            }

            public bool IsExpiringLicense 
            {
                get 
                {
                    return this.info.IsExpiringLicense;
                }
            }

            public bool IsFloatingLicense 
            {
                get 
                {
                    return this.info.IsFloatingLicense;
                }
            }

            public bool IsFreeLicense 
            {
                get 
                {
                    return this.info.IsFreeLicense;
                }
            }

            public bool IsTrialLicense 
            {
                get 
                {
                    return this.info.IsTrialLicense;
                }
            }

            public string ExpirationDate 
            {
                get 
                {
                    return this.info.ExpirationDate;
                }
            }

            public string IssueDate 
            {
                get 
                {
                    return this.info.IssueDate;
                }
            }

            public string StartDate 
            {
                get 
                {
                    return this.info.StartDate;
                }
            }

            public uint ExpirationInDays 
            {
                get 
                {
                    return this.info.ExpirationInDays;
                }
            }

            protected abstract void Dispose(bool disposing);

            internal void OnBroken()
            {
                Event.Raise(this.Broken, this);
            }

            public void Dispose()
            {
                this.Dispose(true);
                // Broken handlers are dropped after check-in so a disposed checkout raises nothing
                // more; suppressing finalization keeps check-in from running twice.
                this.Broken = null;
                GC.SuppressFinalize(this);
            }
        }

        private class LicensedCheckout : FeatureCheckout
        {
            internal LicensedCheckout(FeatureInfo info, Job job) 
                : base(info, job)
            {
            }

            protected override void Dispose(bool disposing)
            {
                License.Checkin(this);
            }
        }

        private class StartupCheckout : FeatureCheckout
        {
            internal StartupCheckout(FeatureInfo info, Job job)
                : base(info, job)
            {
            }

            protected override void Dispose(bool disposing)
            {
                License.Checkin(this);
            }
        }

        private static void VerifyActivate()
        {
            if (License.CanActivate)
            {
                return;
            }

            throw ExceptionBuilder.InvalidOperation(Messages.CannotActivateLicense);
        }

        /// <summary>
        /// Activates the free license over the web with the configured activation id and the given
        /// email, then checks out the startup feature on a new job. Throws when no activation id is
        /// configured, and does not test Protected. A failed save of the email to the registry is
        /// only logged. On activation failure, caption and message are filled in the UI language.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool ActivateStartup(string email, out ICheckout checkout, out string errorCaption, out string errorMessage)
        {
            Requires.NotNullOrEmpty(email, "email");

            errorCaption = null;
            errorMessage = null;

            lock (License.sync)
            {
                License.VerifyActivate();

                if (License.EnsureJob())
                {
                    uint error = License.wrapper.LMActivateFreeLicenseByWeb(License.job.Value, License.ActivationId, email, false, License.TransactionCallback);
                    if (error == 0)
                    {
                        // Frees the job used for activation; the checkout below runs on a newly
                        // opened one.
                        License.FreeJob();

                        FeatureInfo info;
                        if (License.EnsureJob() && License.Checkout(License.LicenseElement.FeatureName, License.LicenseElement.FeatureVersion, License.job.Value, out info, out errorCaption, out errorMessage))
                        {
                            if (!License.wrapper.LMSetCustomerEmailInRegistry(email))
                            {
                                Logger.Error(LicenseCategory, Messages.LMSetCustomerEmailInRegistryError, string.Empty, (Exception)null);
                            }

                            License.startup = new StartupCheckout(info, License.job);

                            checkout = License.startup;
                            return true;
                        }
                    }
                    else
                    {
                        License.GetErrorMessage(error, out errorCaption, out errorMessage, Application.Current);
                        Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMActivateFreeLicenseByWebError, email, error), string.Empty, (Exception)null);
                    }
                }
            }

            checkout = null;
            return false;
        }

        private static int TransactionCallback(EnumActionType type, string info, int id)
        {
            // Returns 1 for every transaction notification.
            return 1;
        }

        /// <summary>
        /// Returns false when unprotected or when no URI is available. A failed timeout query is
        /// logged but still returns true, with timeout taken from value, which starts at 0.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool GetJonasServicesUri(out string uri, out int timeout)
        {
            uri = null;
            timeout = 0;

            if (License.Protected)
            {
                lock (License.sync)
                {
                    if (License.wrapper.LMGetJonasServicesUri(ref uri))
                    {
                        uint value = 0;
                        uint error = License.wrapper.LMGetCheckConnectivityTimeout(ref value);
                        if (error != 0)
                        {
                            Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMGetCheckConnectivityTimeoutError, error), string.Empty, (Exception)null);
                        }

                        timeout = (int)value;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Starts the license manager on a pool thread and returns once that thread has begun,
        /// without waiting for the manager to close. Callbacks accumulate in exit and all receive
        /// the outcome when the running launch ends; reset allows only one launch at a time. Throws
        /// NotSupported when unprotected.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void LaunchLicenseManager(Action<bool> callback = null, string activationId = "")
        {
            if (License.Protected)
            {
                lock (License.sync)
                {
                    if (callback != null)
                    {
                        License.exit += callback;
                    }

                    if (License.reset == null)
                    {
                        if (License.EnsureJob())
                        {
                            License.reset = new ManualResetEvent(false);
                            ThreadPool.QueueUserWorkItem(License.LaunchLicenseManager, activationId);
                            // Blocks under sync only until the worker calls Set, its first action.
                            // The worker takes sync only after the native launch, so this wait
                            // does not deadlock on the lock.
                            License.reset.WaitOne();
                            return;
                        }
                        else
                        {
                            // With no job, every pending callback, including this one, is taken
                            // from exit and told false.
                            callback = License.exit;
                            License.exit = null;
                        }
                    }
                }

                // callback is non-null here when a launch is already in flight or no job could be
                // opened.
                if (callback != null)
                {
                    callback(false);
                }

                return;
            }

            throw ExceptionBuilder.NotSupported();
        }

        private static void LaunchLicenseManager(object state)
        {
            // Releases the waiting caller at once; the rest runs while the caller has already
            // returned.
            License.reset.Set();

            string id = state as string;

            StringBuilder builder = new StringBuilder("ACTIVATE");
            string activationId = License.ActivationId;
            // An id is appended only when the caller passed a non-null id and a free-license
            // activation id is configured; an empty id falls back to the configured one. Example:
            // the default "" with configured X gives "ACTIVATE id=X", "Y" gives "ACTIVATE id=Y",
            // and null gives "ACTIVATE".
            if (id != null && !string.IsNullOrEmpty(activationId))
            {
                builder.AppendFormat(" id={0}", id.Length > 0 ? id : activationId);
            }

            Application application = Application.Current;
            if (application != null)
            {
                uint language = (uint)application.Dispatcher.Thread.CurrentUICulture.LCID;
                if (!License.wrapper.LMSetLanguage(language))
                {
                    Logger.Error(LicenseCategory, string.Format(Messages.LMSetLanguageError, language), string.Empty, (Exception)null);
                }
            }

            uint error = License.wrapper.LMLaunchLicenseManager(License.job.Value, builder.ToString());

            Action<bool> action = null;
            lock (License.sync)
            {
                if (error == 0)
                {
                    // The job used by the license manager is freed only on success.
                    License.FreeJob();
                }
                else
                {
                    Logger.Error(LicenseCategory, License.GetErrorMessage(error) ?? string.Format(Messages.LMLaunchLicenseManagerError, error), string.Empty, (Exception)null);
                }

                action = License.exit;
                License.reset.Dispose();
                License.reset = null;
                License.exit = null;
            }

            if (action != null)
            {
                // Callbacks get false only for LmErrorNonetShutdown; success and every other error
                // pass true.
                action(error != LmErrorNonetShutdown);
            }
        }
    }
}
