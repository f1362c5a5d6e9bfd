/*
 * Contract for a type that offers one parameterless Validate operation.
 */
namespace ALVATRO.ToolPattern.Hosting
{
    public interface IValidate
    {
        void Validate();
    }
}
