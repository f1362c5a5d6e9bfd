/*
 * Wraps one text value; IProjectInformation keeps a list of these as sticky notes.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface INote
    {
        string Value { get; set; }
    }
}
