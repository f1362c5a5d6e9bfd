/*
 * Drives the licence popup shown when the application lacks a full licence. Execute registers a
 * localization extension catalog, then Start builds the FreeViewModel and reshows it until its
 * Closed event or ClosePopup clears the loop flag, after which Exit may end the process. The exit
 * flag records whether the current checkout is a NoCheckout and is recomputed after each checkout
 * attempt. Check and Activate(email) run the checkout on a worker through delegate BeginInvoke and
 * update the view model in completion callbacks, where a full non-trial licence closes the popup
 * and disposes the work item. Register probes connectivity first and then shows a connecting,
 * security-negotiation or connected screen, and most UI methods re-enter themselves on the UI
 * dispatcher.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel.Composition.Primitives;
using System.Diagnostics.CodeAnalysis;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Extensibility;
using ALVATRO.ToolPattern.Licensing;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Parameters;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.Resources;
using ALVATRO.ToolPattern.Unity;
using ALVATRO.ToolPattern.WorkItems;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Connected;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Connecting;
using ALVATRO.Workbench.Hosting.Licensing.Screens.Free;
using ALVATRO.Workbench.Hosting.Licensing.Screens.SecurityNegotiation;

namespace ALVATRO.Workbench.Hosting.Licensing.Controllers
{
    public class FreeController : Controller,
                                  IWorkItemController,
                                  IFreeController,
                                  IConnectedController,
                                  IConnectingController,
                                  ISecurityNegotiationController
    {
        /// <summary>
        /// Resource key passed to the localization provider by GetString for every localized
        /// caption and message.
        /// </summary>
        private const string ResourceKey = "http://zallanex-electric.com/2014/licensing/free";
        /// <summary>
        /// Current checkout, replaced by each checkout attempt and disposed before the next one
        /// starts; a NoCheckout stands for a failed checkout and carries its status.
        /// </summary>
        private ICheckout checkout;
        private readonly IMessageDialog message;
        private readonly IDialogManager dialog;
        private readonly ILocalizationProvider localization;
        private readonly IExtensibilityManager extensibility;
        private readonly IParametersService parameters;
        private ExtensionCatalog catalog;
        private FreeViewModel free;
        private ConnectingViewModel connecting;
        /// <summary>
        /// Cancels the connectivity check started by Register; null when no check is pending or
        /// after it completed.
        /// </summary>
        private CancellationTokenSource cancellation;
        /// <summary>
        /// When true, Exit ends the process; volatile because checkout callbacks write it from
        /// worker threads.
        /// </summary>
        private volatile Boolean exit;
        /// <summary>
        /// Keeps Start reshowing the popup; cleared by the Closed event or a plain ClosePopup, and
        /// set again by ClosePopup(true).
        /// </summary>
        private volatile Boolean loop = true;

        public FreeController(ICheckout checkout,
                              IMessageDialog message,
                              IDialogManager dialog,
                              ILocalizationProvider localization,
                              IExtensibilityManager extensibility,
                              IParametersService parameters,
                              WorkItem workItem)
                              : base(workItem)
        {
            // Every dependency except the work item is checked here; the work item goes to the
            // base controller.
            Requires.NotNull(checkout, nameof(checkout));
            Requires.NotNull(message, nameof(message));
            Requires.NotNull(dialog, nameof(dialog));
            Requires.NotNull(localization, nameof(localization));
            Requires.NotNull(extensibility, nameof(extensibility));
            Requires.NotNull(parameters, nameof(parameters));

            this.checkout = checkout;
            this.message = message;
            this.dialog = dialog;
            this.localization = localization;
            this.extensibility = extensibility;
            this.parameters = parameters;

            // A NoCheckout at construction means no usable licence, so Exit would terminate unless
            // registration is optional.
            this.exit = this.checkout is NoCheckout;
        }

        /// <summary>
        /// True only for a real checkout that reports a trial licence; a NoCheckout is never a
        /// trial.
        /// </summary>
        private Boolean Trial
        {
            get { return !(this.checkout is NoCheckout) && this.checkout.IsTrialLicense; }
        }

        /// <summary>
        /// Failure status of a NoCheckout, or CheckoutResult.None when the checkout succeeded.
        /// </summary>
        private CheckoutResult CheckoutStatus
        {
            get
            {
                NoCheckout checkout = this.checkout as NoCheckout;
                return checkout == null ? CheckoutResult.None : checkout.Status;
            }
        }

        /// <summary>
        /// Days left before the licence expires, or 0 when there is no checkout.
        /// </summary>
        private UInt32 Days
        {
            get { return this.checkout is NoCheckout ? 0 : this.checkout.ExpirationInDays; }
        }

        public override void Execute()
        {
            // Configure runs first so the resource provider extension exists before the view model
            // is created and shown.
            this.Configure();
            this.Start();
        }

        private void Configure()
        {
            // The provider is resolved from the work item only when the extension is used; Dispose
            // unregisters this catalog.
            this.catalog = new ExtensionCatalog(new ExtensionDefinition("http://zallanex-electric.com/presentation/localization",
                                                                        () => this.WorkItem.GetInstance<IResourceProvider>()));
            this.extensibility.Register(this.catalog);
        }

        private void Start()
        {
            // Starts a connectivity check whose result is neither awaited nor read here.
            Task.Run(() => Connectivity.Check(CancellationToken.None));
            // Resolves the view model with this controller supplied as its IFreeController, then
            // seeds it with the current licence state.
            this.free = this.WorkItem.With<IFreeController>(this).GetInstance<FreeViewModel>();
            this.free.Closed += this.OnFreeClosed;
            this.free.Trial = this.Trial;
            this.free.CheckoutStatus = this.CheckoutStatus;
            this.free.Days = this.Days;
            // Each pass shows the popup again, so hiding it with ClosePopup(true) during licence
            // manager activation brings it back afterwards.
            while (this.loop)
            {
                this.StartPopup();
            }

            // Runs once the loop ends, so the process ends only if the last checkout left exit
            // set.
            this.Exit();
        }

        private void OnFreeClosed(Object sender, EventArgs e)
        {
            this.loop = false;
        }

        /// <summary>
        /// From another thread this calls itself through a synchronous Invoke, so the caller waits
        /// until the dialog call returns.
        /// </summary>
        private void StartPopup()
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.dialog.Show(this.free, true);
            }
            else
            {
                UIDispatcher.Current.Invoke(this.StartPopup);
            }
        }

        /// <summary>
        /// loop defaults to false so a plain close ends Start's loop; passing true hides the popup
        /// while letting Start show it again.
        /// </summary>
        private void ClosePopup(Boolean loop = false)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.dialog.Close(this.free);
                this.loop = loop;
            }
            else
            {
                UIDispatcher.Current.Invoke(() => { this.ClosePopup(loop); });
            }
        }

        public void Exit()
        {
            // INFO: Exit application if there is no license, unless it is option to launch without a license.
            if (LicenseSetting.OptionalRegistration)
            {
                return;
            }

            if (this.exit)
            {
                // Exit code -1 ends the process at once, skipping any remaining startup.
                Environment.Exit(-1);
            }
        }

        public void Continue()
        {
            // Closing with loop false ends Start's loop; the work item is disposed only after the
            // popup is closed.
            this.ClosePopup();
            this.WorkItem.Dispose();
        }

        /// <summary>
        /// Disables the activate command, hides the popup with loop kept true, then blocks this
        /// thread until the licence manager callback signals the event; exit stays false during
        /// that wait and is set to true after it.
        /// </summary>
        public void Activate()
        {
            this.free.CanActivateLM = false;
            using (ManualResetEvent reset = new ManualResetEvent(false))
            {
                this.exit = false;
                this.ClosePopup(true);
                // The callback's argument is ignored here; OnActivated releases the wait and then
                // schedules a licence check.
                License.LaunchLicenseManager((p) => this.OnActivated(reset), String.Empty);
                reset.WaitOne();
                this.exit = true;
            }
        }

        /// <summary>
        /// The event is set before the UI work, so Activate's WaitOne is released without waiting
        /// for the dispatcher.
        /// </summary>
        private void OnActivated(ManualResetEvent reset)
        {
            reset.Set();
            this.OnActivated();
        }

        private void OnActivated()
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.free.CanActivateLM = true;
                this.Check();
            }
            else
            {
                // BeginInvoke rather than Invoke, so the licence manager's callback thread is not
                // held by the UI.
                UIDispatcher.Current.BeginInvoke(new Action(this.OnActivated));
            }
        }

        public void Check()
        {
            // Disables the popup and runs Checkout on a worker; the delegate is passed as async
            // state so OnCheckout1 can call EndInvoke on it. The wait cursor stays until that
            // callback resets it.
            this.free.Enabled = false;
            Func<ICheckout> checkout = new Func<ICheckout>(this.Checkout);
            checkout.BeginInvoke(this.OnCheckout1, checkout);
            CursorHelper.SetWait();
        }
        
        public void Activate(String email)
        {
            this.free.Enabled = false;
            ActivateResult result = new ActivateResult();
            // The lambda fills caption and message through out parameters on the same object that
            // OnCheckout2 receives as its async state.
            result.checkout = () => this.Checkout(email, out result.caption, out result.message);
            result.checkout.BeginInvoke(this.OnCheckout2, result);
            CursorHelper.SetWait();
        }

        private ICheckout Checkout()
        {
            // The previous checkout is disposed before a new one is requested; a failed checkout
            // wraps the returned status in a NoCheckout.
            this.checkout.Dispose();
            ICheckout item;
            CheckoutResult status;
            return LicenseManager.Checkout(out item, out status) ? item : new NoCheckout(status);
        }

        private ICheckout Checkout(String email, out String errorCaption, out String errorMessage)
        {
            this.checkout.Dispose();
            ICheckout item;
            // Tries startup activation with the email first, falls back to a plain checkout, and
            // returns a NoCheckout only when both fail; the error texts come from the activation
            // attempt.
            return LicenseManager.ActivateStartup(email, out item, out errorCaption, out errorMessage) ? item :
                LicenseManager.Checkout(out item, out var status) ? item : new NoCheckout(status);
        }

        /// <summary>
        /// Completion callback for Check, run on the worker that performed the checkout; ClosePopup
        /// marshals itself to the UI thread.
        /// </summary>
        private void OnCheckout1(IAsyncResult result)
        {
            CursorHelper.Reset();
            Func<ICheckout> checkout = result.AsyncState as Func<ICheckout>;
            if (checkout != null)
            {
                this.checkout = checkout.EndInvoke(result);
                this.exit = this.checkout is NoCheckout;
                // A full licence ends the flow with exit false, so Start's loop stops and the
                // process keeps running; a trial or a failure keeps the popup and refreshes its
                // licence state.
                if (!this.exit && !this.Trial)
                {
                    this.free.Registrating = false;
                    this.ClosePopup();
                    this.WorkItem.Dispose();
                    return;
                }

                this.free.Trial = this.Trial;
                this.free.CheckoutStatus = this.CheckoutStatus;
                this.free.Days = this.Days;
            }

            // Re-enabled on every path except the successful return above.
            this.free.Enabled = true;
        }
        
        /// <summary>
        /// Completion callback for Activate(email); like OnCheckout1, but it shows a success box on
        /// a full licence and the activation error otherwise.
        /// </summary>
        private void OnCheckout2(IAsyncResult result)
        {
            CursorHelper.Reset();
            ActivateResult activate = result.AsyncState as ActivateResult;
            if (activate != null)
            {
                Func<ICheckout> checkout = activate.checkout;
                if (checkout != null)
                {
                    this.checkout = checkout.EndInvoke(result);
                    this.exit = this.checkout is NoCheckout;
                    if (!this.exit && !this.Trial)
                    {
                        this.SucceededMessage();
                        this.free.Registrating = false;
                        this.ClosePopup();
                        this.WorkItem.Dispose();
                        return;
                    }

                    this.free.Trial = this.Trial;
                    this.free.CheckoutStatus = this.CheckoutStatus;
                    this.free.Days = this.Days;
                    // Also shown when the result is only a trial licence.
                    this.FailedMessage(activate.caption, activate.message);
                }
            }

            this.free.Enabled = true;
        }

        private void SucceededMessage()
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                this.message.ShowDialog(this.GetString("SucceededMessage"),
                                        this.GetString("SucceededCaption"),
                                        this.GetString("SucceededTitle"),
                                        MessageDialogButton.OK,
                                        MessageDialogImage.Information);
            }
            else
            {
                UIDispatcher.Current.Invoke(this.SucceededMessage);
            }
        }

        private void FailedMessage(String caption, String content)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                // Falls back to the generic localized texts when either activation text is null or
                // empty, so a caption with an empty message still gets both generic texts.
                if (String.IsNullOrEmpty(caption) || String.IsNullOrEmpty(content))
                {
                    this.message.ShowDialog(this.GetString("FailedMessage"),
                                            this.GetString("FailedCaption"),
                                            this.GetString("FailedTitle"));
                }
                else
                {
                    this.message.ShowDialog(content,
                                            caption,
                                            this.GetString("FailedTitle"));
                }
            }
            else
            {
                UIDispatcher.Current.Invoke(new Action<String, String>(this.FailedMessage), caption, content);
            }
        }

        /// <summary>
        /// Opens the configured account-creation URL with the UI language appended, e.g.
        /// "{url}?lang=fr" for a French culture; does nothing when no URL is configured.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122", Justification = "Safe use of the method.")]
        public void CreateAccount()
        {
            String url = License.AccountCreationUrl;
            if (String.IsNullOrEmpty(url))
            {
                return;
            }

            url = String.Format("{0}?lang={1}", url, this.localization.Culture.TwoLetterISOLanguageName);
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // If the default handler fails with a Win32Exception, retries in Internet
                // Explorer, and shows a localized message if that also fails.
                try
                {
                    System.Diagnostics.Process.Start("IExplore.exe", url);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    this.message.ShowDialog(this.GetString("CreateAccountMessage"),
                                            this.GetString("CreateAccountCaption"),
                                            this.GetString("CreateAccountTitle"));
                }
            }
        }

        public void Register()
        {
            // Disables the popup, shows the connecting screen and checks connectivity on a
            // cancellable task; the continuation runs however the task ends.
            this.free.Enabled = false;
            this.connecting = this.WorkItem.With<IConnectingController>(this).GetInstance<ConnectingViewModel>();
            this.cancellation = new CancellationTokenSource();
            Task.Run(() => Connectivity.Check(this.cancellation.Token), this.cancellation.Token).ContinueWith(this.OnConnectionAvailability);
            this.dialog.Show(this.connecting);
        }

        private void OnConnectionAvailability(Task<Tuple<Boolean, Exception>> task)
        {
            // Only a check that ran to completion is forwarded; a cancelled or faulted task
            // changes nothing here.
            if (task.Status == TaskStatus.RanToCompletion)
            {
                Tuple<Boolean, Exception> result = task.Result;
                this.OnConnectionAvailability(result.Item1, result.Item2);
            }
        }

        private void OnConnectionAvailability(Boolean available, Exception exception)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                // connecting is null after Cancel, so the connecting dialog is closed only when
                // the user has not cancelled.
                this.cancellation = null;
                if(this.connecting != null)
                {
                    this.dialog.Close(this.connecting);
                }

                this.free.Enabled = true;
                // A reachable service switches the view into registration mode; otherwise an error
                // screen is chosen from the exception.
                if (available)
                {
                    this.free.Registrating = true;
                }
                else
                {
                    this.OnConnectionError(exception);
                }
            }
            else
            {
                UIDispatcher.Current.Invoke(new Action<Boolean, Exception>(this.OnConnectionAvailability), available, exception);
            }
        }

        private void OnConnectionError(Exception exception)
        {
            if (UIDispatcher.Current.CheckAccess())
            {
                // A SecurityNegotiationException gets the screen offering ChangeDate; any other
                // failure, including a null exception, shows the connected screen, whose Submit
                // retries or runs the licence manager.
                if (exception is System.ServiceModel.Security.SecurityNegotiationException)
                {
                    SecurityNegotiationViewModel securityNegotiation = this.WorkItem.With<ISecurityNegotiationController>(this)
                                                                                    .GetInstance<SecurityNegotiationViewModel>();
                    this.dialog.Show(securityNegotiation);
                }
                else
                {
                    ConnectedViewModel connected = this.WorkItem.With<IConnectedController>(this)
                                                                .GetInstance<ConnectedViewModel>();
                    this.dialog.Show(connected);
                }
            }
            else
            {
                UIDispatcher.Current.Invoke(new Action<Exception>(this.OnConnectionError), exception);
            }
        }

        public void SkipForever()
        {
            // Stores Int32.MinValue under the licensing launch parameter, then proceeds exactly
            // like Continue.
            this.parameters.SetValue<Int32>("http://zallanex-electric.com/parameters/workbench/licensing/launch", Int32.MinValue);
            this.Continue();
        }

        public void Submit(Boolean connected)
        {
            // True retries Register; false runs the licence manager as Activate does, but here the
            // callback's success flag decides whether a licence check follows.
            if (connected)
            {
                this.Register();
            }
            else
            {
                using (ManualResetEvent reset = new ManualResetEvent(false))
                {
                    this.exit = false;
                    this.ClosePopup(true);
                    License.LaunchLicenseManager((p) => this.OnActivated(reset, p), String.Empty);
                    reset.WaitOne();
                    this.exit = true;
                }
            }
        }

        private void OnActivated(ManualResetEvent reset, Boolean success)
        {
            // The event is set first so Submit's wait ends even when activation failed.
            reset.Set();
            if (success)
            {
                this.OnActivated();
            }
        }

        public void Cancel()
        {
            // Clearing connecting first means a late OnConnectionAvailability does not close that
            // dialog.
            this.connecting = null;
            if (this.cancellation != null)
            {
                this.cancellation.Cancel();
                this.cancellation = null;
            }

            this.free.Enabled = true;
        }

        [SuppressMessage("Microsoft.Security", "CA2122", Justification = "Safe use of the method.")]
        public void ChangeDate()
        {
            // Opens the Windows date and time control panel applet.
            System.Diagnostics.Process.Start("timedate.cpl");
        }

        private String GetString(String name)
        {
            return this.localization.GetString(FreeController.ResourceKey, name);
        }

        public Boolean CanDispose()
        {
            // This controller never refuses disposal.
            return true;
        }

        protected override void Dispose(Boolean disposing)
        {
            // Unregisters and disposes the catalog added by Configure; nulling it makes a second
            // call do nothing.
            if (disposing && this.catalog != null)
            {
                this.extensibility.Unregister(this.catalog);
                this.catalog.Dispose();
                this.catalog = null;
            }
        }

        /// <summary>
        /// Carries the checkout delegate and the activation error texts from Activate(email)'s
        /// worker to OnCheckout2.
        /// </summary>
        private class ActivateResult
        {
            internal Func<ICheckout> checkout;
            internal String caption;
            internal String message;
        }
    }
}
