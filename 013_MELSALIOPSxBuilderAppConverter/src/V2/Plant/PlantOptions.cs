namespace MELSALIO.PSxBuilder.AppConverter.V2.Plant
{
    /// <summary>
    /// Options for plant xml export
    /// </summary>
    public class PlantOptions : Interface.Plant.IPlantOptions
    {
        /// <summary>
        /// Set to export all profiles in the user workspace folder (last import profile any)
        /// </summary>
        private bool _ImportProjectProfilesInUserWorkspace = true;
        /// <summary>
        /// Set to export all profiles in the user workspace folder (last import profile any)
        /// </summary>
        public bool ImportProjectProfilesInUserWorkspace
        {
            get { return _ImportProjectProfilesInUserWorkspace; }
            set{ _ImportProjectProfilesInUserWorkspace = value;}
        }

        /// <summary>
        /// Get default PlantOptions
        /// </summary>
        private static Interface.Plant.IPlantOptions _DefautPlantOptions = null;
        /// <summary>
        /// The default instance is created on first access and then shared, so a caller that
        /// changes a property through it changes the default for every later caller. The lazy check
        /// has no lock.
        /// </summary>
        public static Interface.Plant.IPlantOptions GetDefault
        {
            get
            {
                if (_DefautPlantOptions == null)
                    _DefautPlantOptions = new PlantOptions()
                    {
                        ImportProjectProfilesInUserWorkspace = true
                    };

                return _DefautPlantOptions;
            }
        }
    }
}
