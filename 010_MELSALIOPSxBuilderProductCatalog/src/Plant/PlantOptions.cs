/*
 * Holds plant options, a single flag for importing project profiles into the user workspace that
 * defaults to true, and serves one shared default instance.
 */
using MELSALIO.PSxBuilder.Interface.Plant;

namespace MELSALIO.PSxBuilder.ProductCatalog.Plant
{
    public class PlantOptions : IPlantOptions
    {
        private static IPlantOptions _DefautPlantOptions;

        public PlantOptions()
        {
        }

        #region Properties

        bool _ImportProjectProfilesInUserWorkspace = true;
        public bool ImportProjectProfilesInUserWorkspace
        {
            get
            {
                return _ImportProjectProfilesInUserWorkspace;
            }
            set
            {
                _ImportProjectProfilesInUserWorkspace = value;
            }
        }

        /// <summary>
        /// Get the default options
        /// </summary>
        public static IPlantOptions GetDefault
        {
            get
            {
                // The instance is created on first read and shared afterwards, so changes made
                // through it are seen by every later caller. Its initializer repeats the field
                // default of true.
                if (_DefautPlantOptions == null)
                {
                    _DefautPlantOptions = new PlantOptions()
                    {
                        ImportProjectProfilesInUserWorkspace = true
                    };
                }
                return _DefautPlantOptions;
            }
        }
        #endregion
    }
}
