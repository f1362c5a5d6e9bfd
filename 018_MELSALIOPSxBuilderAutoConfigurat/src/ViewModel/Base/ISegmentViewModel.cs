/*
 * Segment view model contracts, split into a typed segment accessor and shared visibility and
 * label members.
 */
namespace MELSALIO.PSxBuilder.AutoConfiguration.Core.WorkItems.Root.Screens.ViewModel.Base
{
    /// <summary>
    /// Covariant in TSegment, so a view model of a derived segment type can be used as one of a
    /// base type.
    /// </summary>
    public interface ISegmentViewModel<out TSegment> : ISegmentViewModel
    {
        TSegment Segment { get; }
    }

    public interface ISegmentViewModel
    {
        bool IsVisible { get; set; }

        string DisplayLabel { get; set; }
    }
}
