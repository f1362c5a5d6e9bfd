#region Using Directives
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


#endregion

namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Reporting manager interface.
	/// Defines contract for the reporting managers.
    /// </summary>
    public interface IReportingManager
    {
        /// <summary>
        /// Creates the context.
        /// </summary>
        /// <returns>New reporting context instance.</returns>
        IReportingContext CreateContext();
    }
}
