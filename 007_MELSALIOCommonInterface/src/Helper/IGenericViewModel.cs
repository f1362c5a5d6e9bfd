/*
 * An observable object that also exposes a read-only header display label.
 */
namespace MELSALIO.Common.Interface.Helper
{
    public interface IGenericViewModel : IObservableObject
    {
        string HeaderDisplayLabel { get; }
    }
}
