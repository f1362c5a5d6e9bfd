using ALVATRO.ToolPattern.Presentation.Commands;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.Workbench.Activation.Screens.Request
{
    /// <summary>
    /// The request screen: open the licensing site to request a key, go back to the key, or cancel.
    /// </summary>
    public class RequestViewModel : ViewModel<IRequestController>
    {
        public RequestViewModel(IRequestController controller) : base(controller)
        {
            Initialize();
        }

        protected override void InitializeComponent()
        {
            Commands.Add("Mail", CommandModelFactory.Create<object>((sender, e) => Controller.Mail()));
            Commands.Add("Back", CommandModelFactory.Create<object>((sender, e) => Controller.Back()));
            Commands.Add("Cancel", CommandModelFactory.Create<object>((sender, e) => Controller.Canceled()));
        }
    }
}
