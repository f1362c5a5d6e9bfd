/*
 * Settings of a bill of material: environment, region, culture, price hiding and an
 * item-list-updated flag. It also has string values read and written by key.
 */
using System;
using System.Globalization;

namespace MELSALIO.Common.Interface.Model
{
    public interface IBillOfMaterialSetup
    {
        bool IsItemListUpdated { get; set; }
        string Environment { get; set; }
        bool ArePriceHidden { get; set; }
        string Region { get; set; }
        CultureInfo Culture { get; set; }

        string GetCustomValue(string key);
        void SetCustomValue(string key, string value);
    }
}
