/*
 * Minimal shell view model contract with a single Show method.
 */
namespace ALVATRO.ToolPattern.Presentation.Shell
{
    public interface IShellViewModel
    {
        /// <summary>
        /// 显示shell
        /// </summary>
        void Show();
    }
}
