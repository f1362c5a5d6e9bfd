/*
 * Holds a project's name and description as plain strings, both readable and settable.
 */
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Interface.Project
{
    public interface IProjectOverview
    {
        string Name { get; set; }
        string Description { get; set; }
    }
}
