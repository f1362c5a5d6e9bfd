/*
 * Each call takes a file name, Init's being optional, and returns success as bool.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
    public interface IOldModel
    {
        bool Init(string configurationFileName = null);
        bool Load(string fileName);
        bool Save(string fileName);
        bool Generate(string fileName);
    }
}
