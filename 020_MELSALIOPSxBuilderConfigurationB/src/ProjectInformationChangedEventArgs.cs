/*
 * Event data for a change in project information, carrying the IProjectInformation given to the
 * constructor. The class is internal, so only this assembly can create it.
 */
using MELSALIO.Common.Interface.EventArgs;
using MELSALIO.Common.Interface.Project;
using System.Diagnostics.CodeAnalysis;
using System;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder
{
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    internal class ProjectInformationChangedEventArgs : EventArgs, IProjectInformationChangedEventArgs, IEventArgs
    {
        public ProjectInformationChangedEventArgs(IProjectInformation projectInfo)
        {
            ProjectInformation = projectInfo;
        }

        /// <summary>
        /// This is set once in the constructor. A null argument is stored as is, because the
        /// constructor does not check it.
        /// </summary>
        public IProjectInformation ProjectInformation { get; private set; }
    }
}
