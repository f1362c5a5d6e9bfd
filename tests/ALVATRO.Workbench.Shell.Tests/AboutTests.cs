using System.Reflection;
using ALVATRO.Modules.About;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Presentation.Dialogs;
using Xunit;

[assembly: AssemblyProduct("PSx Builder")]
[assembly: AssemblyInformationalVersion("2.0.1")]
[assembly: AssemblyCopyright("Copyright 2019 Zallanex Electric")]
[assembly: AssemblyCompany("Zallanex Electric")]

namespace ALVATRO.Workbench.Shell.Tests
{
    /// <summary>
    /// The About box (057): the about manager shows what the application's assembly declares.
    /// </summary>
    public class AboutTests
    {
        /// <summary>
        /// Only the string overload is expected. The localized overload throws, so any call to it
        /// fails the test.
        /// </summary>
        private class RecordingDialog : IMessageDialog
        {
            public string Message;
            public string Title;

            /// <summary>
            /// Keeps the message and title, ignores the caption and other options, and answers OK
            /// as if the user confirmed.
            /// </summary>
            public MessageDialogResult ShowDialog(string message, string caption = null, string title = null, MessageDialogButton button = MessageDialogButton.OK, MessageDialogImage icon = MessageDialogImage.Information, MessageDialogResult defaultResult = MessageDialogResult.None, MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1, double? width = null, double? height = null, bool resizable = false, bool overlay = false)
            {
                Message = message;
                Title = title;
                return MessageDialogResult.OK;
            }

            public MessageDialogResult ShowDialog(ILocalizedData message, ILocalizedData caption = null, ILocalizedData title = null, MessageDialogButton button = MessageDialogButton.OK, MessageDialogImage icon = MessageDialogImage.Information, MessageDialogResult defaultResult = MessageDialogResult.None, MessageDialogDefaultButton defaultButton = MessageDialogDefaultButton.Button1, double? width = null, double? height = null, bool resizable = false, bool overlay = false)
            {
                throw new System.NotSupportedException();
            }
        }

        [Fact]
        public void ShowsProductVersionCopyrightAndCompanyTitledWithTheProduct()
        {
            var dialog = new RecordingDialog();

            new AboutManager(dialog, typeof(AboutTests).Assembly).Show();

            Assert.Equal("PSx Builder", dialog.Title);
            Assert.Equal("PSx Builder 2.0.1\nCopyright 2019 Zallanex Electric\nZallanex Electric", dialog.Message);
        }

        [Fact]
        public void AnAssemblyDeclaringNothingIsNamedAndVersionedFromItsName()
        {
            var dialog = new RecordingDialog();
            Assembly shell = typeof(BrandInformation).Assembly;

            new AboutManager(dialog, shell).Show();

            Assert.Equal("ALVATRO.Workbench.Shell", dialog.Title);
            Assert.Equal("ALVATRO.Workbench.Shell " + shell.GetName().Version, dialog.Message);
        }
    }
}
