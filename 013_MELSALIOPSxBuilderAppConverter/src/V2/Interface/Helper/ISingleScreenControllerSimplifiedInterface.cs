/*
 * Controls a screen, adding initialization, access and boolean visibility flags, focus hooks that
 * return a boolean, a model update and an execute command to the view model properties.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/
    public interface ISingleScreenControllerSimplifiedInterface : IViewModelProperties
    {
        bool IsInitialized { get; }
        bool IsAccessible { get; set; }
        bool IsVisible { get; set; }

        bool OnPutFocus();
        bool OnLeaveFocus();


        void UpdateModel();


        void Execute();
    }
    /*************************************************/
}
