namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Services
{
    /// <summary>
    /// Interface that may be implemented by modules, that want to offer some specific processing in the legacy environment
    /// </summary>
    public interface IDatasheetService
    {
        /// <summary>
        /// Shows the associated datasheet
        /// </summary>
        void ShowDatasheet(string fileName, int pageNumber);
    }
}
