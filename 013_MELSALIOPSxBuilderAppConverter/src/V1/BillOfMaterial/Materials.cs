/*
 * Root of the bill-of-material XML document, holding the top-level items plus file-hash and
 * version attributes. Items is the in-memory list and never returns null, while SerializedItems is
 * its XML view as repeated unqualified item elements. Only entries that are Item or derive from it
 * are written, so ItemGroup entries in Items are dropped on save. Loading replaces the whole list
 * with the items read.
 */
using MELSALIO.PSxBuilder.AppConverter.V1.Interface.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace MELSALIO.PSxBuilder.AppConverter.V1.BillOfMaterial
{
    [Serializable]
    [XmlInclude(typeof(ItemGroup))]
    [XmlInclude(typeof(UserItem))]
    [XmlType(AnonymousType = true)]
    [XmlInclude(typeof(Item))]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Materials
    {
        private List<IItem> _items;
        private string _creationUnityOutputFileHash;
        private string _creationConfigurationEditorOutputFileHash;
        private string _version;

        [XmlIgnore]
        public List<IItem> Items
        {
            get
            {
                // The list is created on first access, so a caller never gets null, even before
                // any deserialization.
                if (_items == null)
                    _items = new List<IItem>();
                return _items;
            }
            set
            {
                if (value == null)
                    _items = new List<IItem>();
                else
                    _items = value;
            }
        }

        [XmlElement("item", Form = XmlSchemaForm.Unqualified)]
        public Item[] SerializedItems
        {
            get
            {
                return Items.OfType<Item>().ToArray();
            }
            set
            {
                // A missing array yields an empty list, and any other array is copied into a new
                // list that replaces the current items.
                if (value == null)
                    _items = new List<IItem>();
                else
                    _items = value.Cast<IItem>().ToList();
            }
        }

        [XmlAttribute]
        public string CreationUnityOutputFileHash
        {
            get { return _creationUnityOutputFileHash; }
            set { _creationUnityOutputFileHash = value; }
        }

        [XmlAttribute]
        public string CreationConfigurationEditorOutputFileHash
        {
            get { return _creationConfigurationEditorOutputFileHash; }
            set { _creationConfigurationEditorOutputFileHash = value; }
        }

        [XmlAttribute]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        public Materials() { }
    }
}
