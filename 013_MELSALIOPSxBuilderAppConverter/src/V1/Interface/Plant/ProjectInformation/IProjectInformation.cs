/*
 * Declares project metadata: version, culture and region, a project overview, price and discount
 * strings each beside a hash string, three identity cards, links, sticky notes and a UnityUsed
 * string.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.Plant.ProjectInformation
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Serialization;

    public interface IProjectInformation
    {
        string Version { get; set; }
        /// <summary>
        /// Culture is a System.Globalization.CultureInfo object, not a culture name string.
        /// </summary>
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
