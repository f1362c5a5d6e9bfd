/*
 * Statistic for one area: a settable count of configured modules.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Plant
{
  public interface IAreaStatistics
  {
    int NbModulesConfigured { get; set; }
  }
}
