/*
 * Holds the catalog data of one hardware device, such as its identity, capacity counts, supply
 * voltages and channel features, and writes it out as a single "Device" XML element. Every
 * constructor sets Warning to ERROR_ID_NO_ERR, and any property they do not take keeps its default
 * value until the caller assigns it. Serialize writes PartNumber, Version and Designation in every
 * case. Family is written only when it is not null, counts only when they are non-zero, and flags
 * only when they are true. A reader of the XML therefore cannot tell a missing attribute from a
 * zero or false value.
 */
using MELSALIO.PSxBuilder.Interface.ToBeRemoved;
using System.Xml;
using MELSALIO.Common.Interface.Application;

namespace MELSALIO.PSxBuilder.UnityDriver
{
    /// <summary>
    /// Class CHWCatalogObject
    /// This class provides CPU and EIO object functionnalities.
    /// </summary>
    public class CHWCatalogObject : ICHWCatalogObject
    {
        /// <summary>
        /// Properties
        /// </summary>
        /// 
        public string PartNumber { get; set; }
        /// <summary>
        /// Optional in the output: Serialize writes the Family attribute only when this is not
        /// null, so objects built without a family get no Family attribute.
        /// </summary>
        public string Family { get; set; }
        /// <summary>
        /// Serialize writes no attribute for this property. The same holds for Bitmap,
        /// NbMaxRIODIODrop, IsChecked, FreeChannels, Warning, EthernetFamily and both
        /// rack-placement flags, so their values live only in memory.
        /// </summary>
        public string FamilyUserName { get; set; }
        public string Designation { get; set; }        
        public string Version { get; set; }
        public string Bitmap { get; set; }
        /// <summary>
        /// Written under the attribute name "Power" rather than the property name, and only when it
        /// is non-zero.
        /// </summary>
        public int Power3300 { get; set; }
        public int NbMaxRackExtenstion { get; set; }        
        public int NbMaxRIODIODrop { get; set; }       
        public int NbMaxDiscreteIO { get; set; }
        public int NbMaxAnalogIO { get; set; }
        public int NbMaxModuleEthernet { get; set; }
        public int NbMaxModuleDistantIO { get; set; }
        public bool IsChecked { get; set; }
        public int SlotsNumber { get; set; }
        public bool EthernetCapable { get; set; }
        public bool Vac { get; set; }
        public bool V_24 { get; set; }
        public bool V_48 { get; set; }
        public bool V_110 { get; set; }
        public bool V_125 { get; set; }
        public bool V_220 { get; set; }
        /// <summary>
        /// Acts as a gate in Serialize: Vcc, Vcc_24 and NeedTerminalBlockForVac are written only
        /// inside the V_Exception branch. They are dropped from the XML while this is false, even
        /// if they are true themselves.
        /// </summary>
        public bool V_Exception { get; set; }
        public bool Vcc { get; set; }
        public bool Vcc_24 { get; set; }
        public bool NeedTerminalBlockForVac { get; set; }         
        public int Channels { get; set; }        
        public int FreeChannels { get; set; }
        public bool MeasureVoltage { get; set; }       
        public bool MeasureCurrent { get; set; }       
        public bool HasThermocouple { get; set; }       
        public bool IsIsolated { get; set; }
        /// <summary>
        /// Every constructor initializes this to ERROR_ID_NO_ERR. It never appears in the
        /// serialized element.
        /// </summary>
        public ErrorEnum Warning { get; set; }
        public bool EthernetFamily { get; set; }
        public bool IsDeviceAllowedOnLocalRack{ get; set; }
        public bool IsDeviceAllowedOnRemoteRack { get; set; }            

        /// <summary>
        /// Only Warning is set here, so strings stay null and counts and flags stay at zero and
        /// false until the caller fills them in. If nothing else is set, Serialize emits just the
        /// three unconditional attributes.
        /// </summary>
        public CHWCatalogObject()
        {
            this.Warning = ErrorEnum.ERROR_ID_NO_ERR;
        }

        /// <summary>
        /// Family stays null with this overload, so the serialized Device carries no Family
        /// attribute.
        /// </summary>
        public CHWCatalogObject(string partNumber, string designation, string version)
        {
            this.PartNumber = partNumber;
            this.Designation = designation;
            this.Version = version;
            this.Warning = ErrorEnum.ERROR_ID_NO_ERR;
        }

        /// <summary>
        /// Same as the three-argument overload, but it also sets Family, which makes Serialize emit
        /// the Family attribute.
        /// </summary>
        public CHWCatalogObject(string partNumber, string family, string designation, string version)
        {
            this.PartNumber = partNumber;
            this.Family = family;
            this.Designation = designation;
            this.Version = version;
            this.Warning = ErrorEnum.ERROR_ID_NO_ERR;
        }

        #region SerializationPrivateHWCat
        /// <summary>
        /// Emits one Device element at the writer's current position and closes it again. The
        /// caller owns the writer: it must already be positioned where an element may start, for
        /// example inside an enclosing catalog element, and the caller closes or flushes it
        /// afterwards. Attribute order is fixed: PartNumber, Version, Family, the counts, Power,
        /// the voltage flags, the channel features, EthernetCapable, and Designation last.
        /// </summary>
        public void Serialize(XmlTextWriter xml_writer)
        {
            // A null writer is ignored silently: nothing is written and no error is raised or
            // logged.
            if (xml_writer != null)
            {
                //Start of the device
                xml_writer.WriteStartElement("Device");
                
                //Write all attributes
                /************************/
                xml_writer.WriteStartAttribute("PartNumber");
                // PartNumber and Version are written without any check, unlike most of the
                // attributes that follow.
                xml_writer.WriteValue(this.PartNumber);
                xml_writer.WriteEndAttribute();

                xml_writer.WriteStartAttribute("Version");
                xml_writer.WriteValue(this.Version);
                xml_writer.WriteEndAttribute();   

                /************************/
                if (this.Family != null)
                {
                    xml_writer.WriteStartAttribute("Family");
                    xml_writer.WriteValue(this.Family);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (NbMaxRackExtenstion != 0)
                {
                    // Zero means absent. For example, with NbMaxRackExtenstion = 0 and SlotsNumber
                    // = 12, the element gets SlotsNumber="12" and no NbMaxRackExtenstion attribute
                    // at all.
                    xml_writer.WriteStartAttribute("NbMaxRackExtenstion");
                    xml_writer.WriteValue(this.NbMaxRackExtenstion);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (NbMaxDiscreteIO != 0)
                {
                    xml_writer.WriteStartAttribute("NbMaxDiscreteIO");
                    xml_writer.WriteValue(this.NbMaxDiscreteIO);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (NbMaxAnalogIO != 0)
                {
                    xml_writer.WriteStartAttribute("NbMaxAnalogIO");
                    xml_writer.WriteValue(this.NbMaxAnalogIO);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (NbMaxModuleEthernet != 0)
                {
                    xml_writer.WriteStartAttribute("NbMaxModuleEthernet");
                    xml_writer.WriteValue(this.NbMaxModuleEthernet);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (NbMaxModuleDistantIO != 0)
                {
                    xml_writer.WriteStartAttribute("NbMaxModuleDistantIO");
                    xml_writer.WriteValue(this.NbMaxModuleDistantIO);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (SlotsNumber != 0)
                {
                    // The same zero-means-absent rule applies here, so a device with no slots
                    // writes no SlotsNumber attribute.
                    xml_writer.WriteStartAttribute("SlotsNumber");
                    xml_writer.WriteValue(this.SlotsNumber);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (Power3300 != 0)
                {
                    xml_writer.WriteStartAttribute("Power");
                    xml_writer.WriteValue(this.Power3300);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (Vac != false)
                {
                    // Boolean attributes are written only when true, so the written value is
                    // always "true" and a missing attribute stands for false.
                    xml_writer.WriteStartAttribute("Vac");
                    xml_writer.WriteValue(this.Vac);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_24 != false)
                {
                    xml_writer.WriteStartAttribute("V_24");
                    xml_writer.WriteValue(this.V_24);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_48 != false)
                {
                    xml_writer.WriteStartAttribute("V_48");
                    xml_writer.WriteValue(this.V_48);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_110 != false)
                {
                    xml_writer.WriteStartAttribute("V_110");
                    xml_writer.WriteValue(this.V_110);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_125 != false)
                {
                    xml_writer.WriteStartAttribute("V_125");
                    xml_writer.WriteValue(this.V_125);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_220 != false)
                {
                    xml_writer.WriteStartAttribute("V_220");
                    xml_writer.WriteValue(this.V_220);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (V_Exception != false)
                {
                    // Writing V_Exception opens the only nested group in this method; the three
                    // checks below it run only when V_Exception is true.
                    xml_writer.WriteStartAttribute("V_Exception");
                    xml_writer.WriteValue(this.V_Exception);
                    xml_writer.WriteEndAttribute();

                    // Example: V_Exception = false and Vcc = true gives no Vcc attribute, while
                    // V_Exception = true and Vcc = true gives both V_Exception="true" and
                    // Vcc="true".
                    if (Vcc != false)
                    {
                        xml_writer.WriteStartAttribute("Vcc");
                        xml_writer.WriteValue(this.Vcc);
                        xml_writer.WriteEndAttribute();
                    }

                    if (Vcc_24 != false)
                    {
                        xml_writer.WriteStartAttribute("Vcc_24");
                        xml_writer.WriteValue(this.Vcc_24);
                        xml_writer.WriteEndAttribute();
                    }

                    if (NeedTerminalBlockForVac != false)
                    {
                        xml_writer.WriteStartAttribute("NeedTerminalBlockForVac");
                        xml_writer.WriteValue(this.NeedTerminalBlockForVac);
                        xml_writer.WriteEndAttribute();
                    }
                }

                /************************/
                if (Channels != 0)
                {
                    // Only the total channel count is written; FreeChannels is not, so a reader of
                    // the XML sees capacity but not availability.
                    xml_writer.WriteStartAttribute("Channels");
                    xml_writer.WriteValue(this.Channels);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (MeasureVoltage != false)
                {
                    // The measurement and feature flags below follow the same true-only rule as
                    // the voltage flags.
                    xml_writer.WriteStartAttribute("MeasureVoltage");
                    xml_writer.WriteValue(this.MeasureVoltage);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (MeasureCurrent != false)
                {
                    xml_writer.WriteStartAttribute("MeasureCurrent");
                    xml_writer.WriteValue(this.MeasureCurrent);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (HasThermocouple != false)
                {
                    xml_writer.WriteStartAttribute("HasThermocouple");
                    xml_writer.WriteValue(this.HasThermocouple);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (IsIsolated != false)
                {
                    xml_writer.WriteStartAttribute("IsIsolated");
                    xml_writer.WriteValue(this.IsIsolated);
                    xml_writer.WriteEndAttribute();
                }

                /************************/
                if (EthernetCapable != false)
                {
                    // EthernetCapable is the last conditional attribute. EthernetFamily, despite
                    // its similar name, is never written.
                    xml_writer.WriteStartAttribute("EthernetCapable");
                    xml_writer.WriteValue(this.EthernetCapable);
                    xml_writer.WriteEndAttribute();
                }
                
                /************************/
                xml_writer.WriteStartAttribute("Designation");
                // Designation is written after every conditional attribute and without a check.
                // Any new attribute must also be written before WriteEndElement, since the
                // element's attributes cannot be added once it is closed.
                xml_writer.WriteValue(this.Designation);
                xml_writer.WriteEndAttribute();

                //End of the device
                xml_writer.WriteEndElement();
            }
        }
        #endregion //#region SerializationPrivateHWCat
    }
}
