/*
 * Declares an ItemsControl subclass that adds no behavior of its own.
 */
namespace ALVATRO.Framework.Presentation.StatusBars
{
    using System.Windows.Controls;

    public class StatusPanel : ItemsControl
    {
        public StatusPanel()
        {
        }
    }
}
