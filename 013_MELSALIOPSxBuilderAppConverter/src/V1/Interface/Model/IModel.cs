/*
 * Init, with an optional configuration file, and Load each report success as a bool.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model
{
    public interface IModel
    {
        bool Init(
          string configurationFileName = null
        );

        bool Load(
          string fileName
        );
    }
}
