/*
 * Turns an unhandled exception into a troubleshooting run. HandleUnhandledException passes the
 * exception object to RunTroubleshootingWizard. That method builds a root work item from the
 * service locator's Unity container, the entry assembly's folder and the troubleshooting config
 * file, then runs it. If that run throws, the handler falls back to an IMessageDialog from the
 * service locator. If that also throws, it falls back to a plain WPF MessageBox.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using ALVATRO.GraphicalToolbox.Resources;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using ALVATRO.ToolPattern.WorkItems;

namespace ALVATRO.GraphicalToolbox.Troubleshooting
{
    /// <summary>
    /// Troubleshooting wizard handling of unhandled exceptions.
    /// </summary>
    public static class TroubleshootingWizard
    {
        private const string ConfigPath = @"config\troubleshooting.config";
        /// <summary>
        /// Set once by the static initializer to the folder that holds the entry assembly's file.
        /// </summary>
        private static string BaseDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

        /// <summary>
        /// Handles unhandled exceptions.
        /// </summary>
        /// <param name="args">Arguments.</param>
        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Design concern")]
        public static void HandleUnhandledException(UnhandledExceptionEventArgs args)
        {
            Requires.NotNull(args, "args");

            try
            {
                // If ExceptionObject is not an Exception, this cast throws InvalidCastException,
                // which the catch below turns into the error dialog.
                RunTroubleshootingWizard((Exception)args.ExceptionObject);
            }
            catch (Exception)
            {
                try
                {
                    IMessageDialog dialog = ServiceLocator.Current.GetInstance<IMessageDialog>();
                    dialog.ShowDialog(string.Format(TroubleshootingWizardResources.ErrorRunningTroubleshootingWizardDetails, args.ExceptionObject), TroubleshootingWizardResources.ErrorRunningTroubleshootingWizard, TroubleshootingWizardResources.Error, MessageDialogButton.OK, MessageDialogImage.Error);
                }
                catch (Exception)
                {
                    // Used only when the locator or its dialog failed, so this path relies on
                    // nothing but WPF.
                    MessageBox.Show(string.Format("{0}\r\n{1}", TroubleshootingWizardResources.ErrorRunningTroubleshootingWizard, string.Format(TroubleshootingWizardResources.ErrorRunningTroubleshootingWizardDetails, args.ExceptionObject)), TroubleshootingWizardResources.Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private static void RunTroubleshootingWizard(Exception exception)
        {
            WorkItem workItem = WorkItem.CreateRoot(ServiceLocator.Current.GetInstance<IUnityContainer>(), BaseDirectory, new WorkItemFileConfigurator(ConfigPath));
            // Registers the exception by type in the work item's container, so anything resolved
            // from that container can receive it.
            workItem.Container.RegisterInstance(exception);
            workItem.Run();
        }
    }
}
