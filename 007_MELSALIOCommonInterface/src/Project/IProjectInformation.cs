/*
 * Describes one project as a data model: its version, culture and region, a name-and-description
 * overview, price and discount strings each paired with a hash string, identity cards for the
 * customer, system integrator and document owner, lists of links and sticky notes, and the
 * UnityUsed string.
 */
using System.Collections.Generic;
using System.Globalization;
using MELSALIO.Common.Interface.Model;

namespace MELSALIO.Common.Interface.Project
{
    public interface IProjectInformation : IDataModel
    {
        string Version { get; set; }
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
        string UnityUsed { get; set; }
    }
}
