/*
 * Declares a flat catalog entry that writes itself through Serialize to a caller-supplied
 * XmlTextWriter; the rest are settable fields for part number, family, designation, version,
 * bitmap, limits, slots, power, voltage flags, channels and measurement flags.
 */
using System.Xml;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Interface.ToBeRemoved
{
    public interface ICHWCatalogObject
    {
        void Serialize(XmlTextWriter xml_writer);
        string PartNumber { get; set; }
        string Family { get; set; }
        string Designation { get; set; }
        string Version { get; set; }
        string Bitmap { get; set; }
        /// <summary>
        /// Int limits per kind: rack extensions, discrete and analog IO, Ethernet modules and
        /// distant IO modules.
        /// </summary>
        int NbMaxRackExtenstion { get; set; }
        int NbMaxDiscreteIO { get; set; }
        int NbMaxAnalogIO { get; set; }
        int NbMaxModuleEthernet { get; set; }
        int NbMaxModuleDistantIO { get; set; }
        bool IsChecked { get; set; }
        int SlotsNumber { get; set; }
        bool EthernetCapable { get; set; }
        int Power3300 { get; set; }
        bool Vac { get; set; }
        bool V_24 { get; set; }
        bool V_48 { get; set; }
        bool V_110 { get; set; }
        bool V_125 { get; set; }
        bool V_220 { get; set; }
        bool V_Exception { get; set; }
        bool Vcc { get; set; }
        bool Vcc_24 { get; set; }
        bool NeedTerminalBlockForVac { get; set; }
        int Channels { get; set; }
        bool MeasureVoltage { get; set; }
        bool MeasureCurrent { get; set; }
        bool HasThermocouple { get; set; }
        bool IsIsolated { get; set; }
    }
}
