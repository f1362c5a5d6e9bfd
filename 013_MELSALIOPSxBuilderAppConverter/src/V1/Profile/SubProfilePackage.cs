/*
 * Pairs one sub-profile with a quantity for XML storage. The interface-typed Object is hidden from
 * the serializer and written through XmlSubProfile as the concrete SubProfile, and Type reports
 * which class is held.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V1.Product;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Profile
{
    [Serializable()]
    [System.Xml.Serialization.XmlRoot("SubProfilePackage")]
    public class SubProfilePackage : ScopedObjectBase, ISubProfilePackage
    {
        private string type;
        /// <summary>
        /// Le sous-profil supporté par un profil du produit matériel en question.
        /// </summary>
        private ISubProfile _subProfile;

        private int _iQuantity;

        [XmlIgnore()]
        public ISubProfile Object
        {
            get { return _subProfile; }
            set { _subProfile = value; }
        }

        [XmlElement("SubProfile")]
        public SubProfile XmlSubProfile
        {
            get
            {
            // An ISubProfile that is not a SubProfile casts to null here, so it is left out of the
            // XML.
            return Object as SubProfile;
            }
            set
            {
                Object = value;
            }
        }

        public int Quantity
        {
            get { return _iQuantity; }
            set { _iQuantity = value; }
        }

       
        [XmlIgnore]
        public string Type
        {
            get
            {
                // With an object set, Type is its runtime class name, such as "SubProfile". The
                // stored value is returned only while Object is null, and neither is serialized.
                if(Object != null)
                    return Object.GetType().Name;

                return type;
            }
            set
            {
                type = value;
            }
        }
    }
}
