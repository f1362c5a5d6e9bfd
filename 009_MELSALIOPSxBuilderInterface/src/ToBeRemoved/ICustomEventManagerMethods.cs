/*
 * Exposes a way to get a CustomEventManager instance.
 */
namespace MELSALIO.PSxBuilder.Interface.ToBeRemoved
{
    public interface ICustomEventManagerMethods
    {
        #region Public Methods

        CustomEventManager GetEventManager();

        #endregion Public Methods
    }
}
