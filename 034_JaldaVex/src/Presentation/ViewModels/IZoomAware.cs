/*
 * Marks an object as exposing an IZoomContext that holds its zoom state.
 */
namespace JaldaVex.Presentation.ViewModels
{
    public interface IZoomAware
    {
        IZoomContext ZoomContext { get; }
    }
}
