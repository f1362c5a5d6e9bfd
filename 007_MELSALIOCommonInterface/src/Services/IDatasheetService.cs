/*
 * Contract for showing a datasheet file opened at a given page number.
 */
namespace MELSALIO.Common.Interface.Services
{
    public interface IDatasheetService
    {
        void ShowDatasheet(string fileName, int pageNumber);
    }
}
