/*
 * Defines the contract of the builder's business controller. It combines several service
 * interfaces with IDisposable and adds the workspace folder, project name, install path and
 * read-only help manual path settings.
 */
using System;
using MELSALIO.Common.Interface;
using MELSALIO.Common.Interface.Application;
using MELSALIO.PSxBuilder.Services.Interfaces;

namespace MELSALIO.PSxBuilder.Core.WorkItems.Root.Controllers
{
    public interface IPSxBuilderBusinessController : IPSxBuilderServices, IBasicMethods, IFileProcessingOld, IUIPiloting, IComponentManagement, IDisposable
    {
        string DefaultPSxBuilderDirectory { get; set; }

        string DefaultProjectName { get; set; }

        string InstallPath { get; set; }

        string HelpManualPath { get; }
    }
}
