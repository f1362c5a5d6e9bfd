// Stand-in for WPFCustomMessageBox.CustomMessageBox: the WPF message box. Its buttons keep their standard
// Yes/No/Cancel captions, so the texts the caller gives them are listed under the message, each after the
// button that carries its meaning.
using System.Text;
using System.Windows;

namespace WPFCustomMessageBox
{
    public static class CustomMessageBox
    {
        public static MessageBoxResult ShowYesNo(string messageBoxText, string caption, string yesButtonText, string noButtonText, MessageBoxImage icon)
        {
            string text = WithButtonTexts(messageBoxText, yesButtonText, noButtonText, null);
            return MessageBox.Show(text, caption, MessageBoxButton.YesNo, icon);
        }

        public static MessageBoxResult ShowYesNoCancel(string messageBoxText, string caption, string yesButtonText, string noButtonText, string cancelButtonText, MessageBoxImage icon)
        {
            string text = WithButtonTexts(messageBoxText, yesButtonText, noButtonText, cancelButtonText);
            return MessageBox.Show(text, caption, MessageBoxButton.YesNoCancel, icon);
        }

        private static string WithButtonTexts(string messageBoxText, string yesButtonText, string noButtonText, string cancelButtonText)
        {
            StringBuilder text = new StringBuilder(messageBoxText);
            text.AppendLine().AppendLine();
            text.Append("Yes: ").Append(yesButtonText);
            text.Append("    No: ").Append(noButtonText);
            if (cancelButtonText != null)
            {
                text.Append("    Cancel: ").Append(cancelButtonText);
            }

            return text.ToString();
        }
    }
}
