/*
 * A parameter identified by a settable name string.
 */
namespace ALVATRO.GraphicalToolbox.Troubleshooting.Mail
{
    public interface IParameter
    {
        string Name { get; set; }
    }
}
