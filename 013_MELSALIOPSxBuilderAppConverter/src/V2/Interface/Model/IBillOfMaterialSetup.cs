/*
 * Setup values for a bill of material: culture, region, environment, two flags, and free string
 * values read and written by key.
 */
using System.Globalization;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.Model
{
  public interface IBillOfMaterialSetup
  {
    CultureInfo Culture { get; set; }
    string Region { get; set; }
    bool IsItemListUpdated { get; set; }
    string Environment { get; set; }
    bool ArePriceHidden { get; set; }
    string GetCustomValue(string key);
    void SetCustomValue(string key, string value);
  }
}
