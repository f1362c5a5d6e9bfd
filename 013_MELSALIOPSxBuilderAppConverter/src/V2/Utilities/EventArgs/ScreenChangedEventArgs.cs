using System;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs;


namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.EventArgs
{
    /// <summary>
    /// This class purpose is to provide useful information for event raised on <see cref="IGeneralDataModel"/>
    /// </summary>
    public class ScreenChangedEventArgs : System.EventArgs, IScreenChangedEventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScreenChangedEventArgs()
        {
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="screenName">Screen name</param>
        public ScreenChangedEventArgs(String screenName)
        {
            ScreenName = screenName;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used, unless set afterwards.
        /// </summary>
        public String ScreenName { get; set; }
    }
}
