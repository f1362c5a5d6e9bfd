/*
 * Lets a feedback view jump to the source at a buffer index.
 */
namespace JaldaVex.Presentation.Views
{
    public interface IFeedbackView
    {
        void GotoSource(int bufferIndex);
    }
}
