/*
 * Older model contract whose init, load, save and generate steps report success as a bool.
 */
namespace MELSALIO.Common.Interface.Model
{
    public interface IOldModel
    {
        bool Init(string configurationFileName = null);
        bool Load(string fileName);
        bool Save(string fileName);
        bool Generate(string fileName); //generate end user document
    }
}
