/*
 * A bill-of-material line entered by hand, with no group links and the material type "Additional
 * reference". It reuses Item's pricing and XML attributes.
 */
using System;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
    [Serializable, System.Xml.Serialization.XmlType("UserItem")]
    public class UserItem : Item
    {
        #region Members

        public UserItem() : base(null, null)
        {

        }

        public UserItem(string location, string reference, string description, int quantity, ushort spare) : base(null, null)
        {
            #region Fields

            Ref = reference;
            MaterialType = "Additional reference";
            Quantity = quantity;
            Spare = spare;
            Description = description;
            Location = location;

            #endregion
        }

        #endregion
    }
}
