/*
 * Wraps one note string; IProjectInformation holds these as StickyNotes.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    public interface INote
    {
        string Value { get; set; }
    }
}
