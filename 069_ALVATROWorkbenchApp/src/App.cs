using System;
using System.Threading;
using ALVATRO.Workbench.Hosting;
using Microsoft.Practices.Unity;

namespace ALVATRO.Workbench.App
{
    /// <summary>
    /// The program: the workbench application with its splash window and the registrations the bootstrap leaves
    /// to the program.
    /// </summary>
    public class App : WorkbenchApplication
    {
        /// <summary>
        /// Names the instance lock of the single-instance policy, per user session.
        /// </summary>
        private const string InstanceMutexName = @"Local\ALVATRO.Workbench.App.SingleInstance";

        [STAThread]
        public static void Main()
        {
            using (Mutex instance = new Mutex(false, InstanceMutexName))
            {
                // With the single-instance policy, a second start brings the running instance to the front and ends.
                if (AppSettings.Current.Workbench.SingleInstance && !instance.WaitOne(0, false))
                {
                    ActivatableManager.ActivateSingleton();
                    return;
                }

                new App().Run();
            }
        }

        protected override IBootstrapper ProvideBootstrapper(IUnityContainer container)
        {
            ProgramServices.Register(container);

            SplashWindow splash = new SplashWindow();
            return new Bootstrapper(container, new BootstrapperContext(splash));
        }
    }
}
