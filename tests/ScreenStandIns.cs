using System;
using System.Collections.Generic;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation.UIComposition;
using ALVATRO.ToolPattern.Presentation.ViewModels;
using Prism.Regions;

/// <summary>
/// A screen read under the name of one whose view model Mono cannot load (WPF-bound), for a work-item configuration.
/// </summary>
public sealed class StandInScreen : ViewModel
{
    public StandInScreen(IController controller)
        : base(controller)
    {
    }
}

/// <summary>A view read under the name of a WPF control.</summary>
public sealed class StandInView
{
}

/// <summary>
/// A presentation conductor that records what it is asked (the shell's regions need WPF).
/// </summary>
internal sealed class RecordingConductor : IPresentationConductor
{
    public List<Tuple<string, string, ViewModel>> Calls { get; } = new List<Tuple<string, string, ViewModel>>();

    public void AddViewModel(string regionName, ViewModel viewModel) => Calls.Add(Tuple.Create("Add", regionName, viewModel));

    public void Activate(string regionName, ViewModel viewModel) => Calls.Add(Tuple.Create("Activate", regionName, viewModel));

    public void RemoveViewModel(string regionName, ViewModel viewModel) => Calls.Add(Tuple.Create("Remove", regionName, viewModel));

    public void Deactivate(string regionName, ViewModel viewModel) => Calls.Add(Tuple.Create("Deactivate", regionName, viewModel));

    public bool Contains(string regionName, ViewModel viewModel) => Calls.Contains(Tuple.Create("Add", regionName, viewModel));

    public IRegion FindRegion(string regionName) => throw new NotSupportedException();

    public void AddRegionManager(IRegionManager regionManager) => throw new NotSupportedException();

    public bool RemoveRegionManager(IRegionManager regionManager) => throw new NotSupportedException();
}
