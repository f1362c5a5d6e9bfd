namespace MELSALIO.PSxBuilder.Interface.Plant
{
    /// <summary>
    /// Remote area: an area made of drops.
    /// </summary>
    public interface IRemoteArea : IDropArea
    {
    }
}
