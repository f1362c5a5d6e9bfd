/*
 * Gathers project-level data: culture and region, an overview, identity cards for customer, system
 * integrator and document owner, links and sticky notes. Prices and Discounts are plain strings,
 * each paired with its own hash string.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model.Project
{
    public interface IProjectInformation : IDataModel
    {
        CultureInfo Culture { get; set; }
        string Region { get; set; }
        IProjectOverview Project { get; set; }
        string Prices { get; set; }
        string PricesHash { get; set; }
        string Discounts { get; set; }
        string DiscountsHash { get; set; }
        IIdentityCard Customer { get; set; }
        IIdentityCard SystemIntegrator { get; set; }
        IIdentityCard DocumentOwner { get; set; }
        List<ILink> Links { get; set; }
        List<INote> StickyNotes { get; set; }

        // Unity used for current configuration
        string UnityUsed { get; set; }
    }
}
