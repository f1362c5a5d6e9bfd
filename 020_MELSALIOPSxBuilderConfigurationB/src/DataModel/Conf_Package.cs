/*
 * Stores one package as a profile name and quantity; XmlSerializer builds it through this
 * constructor, so an attribute absent from the file keeps the empty name or the quantity of 1.
 */
using System;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Plant.Legacy;

namespace MELSALIO.PSxBuilder.ConfigurationBuilder.DataModel
{
    /// <summary>
    /// V2    
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    public class Conf_Package : IConfPackage
    {
        #region Properties

        [XmlAttribute]
        public string ProfileName { get; set; }

        [XmlAttribute]
        public int Quantity { get; set; }

        #endregion

        public Conf_Package()
        {
            this.ProfileName = "";
            this.Quantity = 1;
        }
    }
}
