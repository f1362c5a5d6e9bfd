/*
 * Exposes settable flags for tiled document mode and vertical tiling.
 */
namespace ALVATRO.Framework.Presentation.Docking
{
    public interface ITiledDocumentArea
    {
        
        bool TiledMode { get; set; }
        
        bool TileVertical { get; set; }
    }
}
