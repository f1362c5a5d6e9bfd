namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Helper
{
    /*************************************************/

    public interface ICustomEventManagerProperties
    {
        /// <summary>
        /// Gets the name of the custom event manager
        /// </summary>
        string EventManagerName { get; }
    }

    /*************************************************/
}
