/*
 * Holds the options for loading a plant, which is a single flag for importing project profiles
 * into the user workspace. It also hands out one shared default instance with that flag set to
 * true.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant;



namespace MELSALIO.PSxBuilder.AppConverter.V1.Plant
{
    /// <summary>
    /// implement IPlantOptions
    /// </summary>
    public class PlantOptions : Interface.Plant.IPlantOptions
    {
        public PlantOptions()
        {
        }

        public bool ImportProjectProfilesInUserWorkspace
        {
            get => _ImportProjectProfilesInUserWorkspace;
            set => _ImportProjectProfilesInUserWorkspace = value;
        }  bool _ImportProjectProfilesInUserWorkspace = true;

        static Interface.Plant.IPlantOptions _DefautPlantOptions = null;

        /// <summary>
        /// Get a plant options meaning default
        /// </summary>
        public static Interface.Plant.IPlantOptions GetDefault
        {
            get
            {
                // The default is built only on the first read and cached in the static field, so
                // every later read returns that same instance.
                if (_DefautPlantOptions == null)
                    _DefautPlantOptions = new PlantOptions
                    {
                        ImportProjectProfilesInUserWorkspace = true
                    };

                return _DefautPlantOptions;
            }
        }
    }
}
