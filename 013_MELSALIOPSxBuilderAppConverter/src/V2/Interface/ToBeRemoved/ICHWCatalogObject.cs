/*
 * Declares a hardware catalog entry with identifying text fields, capacity limits, supply voltage
 * flags and measurement traits, plus a Serialize method that writes through an XmlTextWriter.
 */
using System.Xml;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.ToBeRemoved
{
    public interface ICHWCatalogObject
    {
        /// <summary>
        /// The writer is passed in, so the entry is written into output the caller has already set
        /// up.
        /// </summary>
        void Serialize(XmlTextWriter xml_writer);

        string PartNumber { get; set; }
        string Family { get; set; }
        string Designation { get; set; }
        string Version { get; set; }
        string Bitmap { get; set; }	
        /// <summary>
        /// These limits are plain ints; the interface sets no range on them.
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

        /// <summary>
        /// Each supply voltage has its own flag, so one entry can claim several at once.
        /// </summary>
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
