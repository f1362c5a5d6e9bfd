/*
 * Status bar item metadata carries a side and an order; panel metadata carries only an order.
 */
namespace ALVATRO.ToolPattern.Presentation.StatusBars
{
    public interface IStatusBarMetadata
    {
        StatusBarItemAlignment Alignment { get; }

        int Order { get; }
    }

    public interface IStatusPanelMetadata
    {
        int Order { get; }
    }

    public enum StatusBarItemAlignment
    {
        Left,
        Right
    }
}
