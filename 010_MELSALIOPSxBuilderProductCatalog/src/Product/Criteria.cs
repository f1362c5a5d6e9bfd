/*
 * Models catalog search criteria: CriteriaCategory groups Criteria under a name, and each Criteria
 * wraps either a property usage or a bare name-value pair and carries selection and implicit
 * flags. XmlSerializer reads and writes a category as a Category element through
 * SerializedCriterias, while other code reads the Criterias view and edits through AddCriteria,
 * RemoveCriteria and Clear.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.Interface.Product;

namespace MELSALIO.PSxBuilder.ProductCatalog.Product
{
    public class Category : Common.Utilities.DynamicPropertyList
    {

    }

    [XmlType("Category")]
    public class CriteriaCategory : Common.Utilities.DynamicPropertyList, ICriteriaCategory
    {
        public CriteriaCategory()
        {
            this._criterias = new List<ICriteria>();
        }

        #region Properties
        [XmlAttribute]
        public String Name { get; set; }

        [XmlIgnore]
        public String DisplayName { get; set; }

        [XmlIgnore]
        public IEnumerable<ICriteria> Criterias
        {
            get { return this._criterias; }
        }
        #endregion

        #region Serialized Properties
        /// <summary>
        /// Array form of the criteria for XmlSerializer; a null array on read is ignored and the
        /// current list is kept, and an element that is not an ICriteria makes the cast throw when
        /// the list is built.
        /// </summary>
        [XmlElement(typeof(Criteria))]
        [XmlElement]
        public object[] SerializedCriterias
        {
            get { return this._criterias.ToArray(); }
            set
            {
                if (value == null)
                    return;
                // Replaces the list rather than appending, so criteria added before
                // deserialization are dropped.
                this._criterias = value.Cast<ICriteria>().ToList();
            }
        }
        #endregion
        #region Fields
        private List<ICriteria> _criterias = new List<ICriteria>();
        #endregion
        #region Methods
        /// <summary>
        /// Removes all criterias.
        /// </summary>
        public void Clear()
        {
            this._criterias.Clear();
        }
        /// <summary>
        /// Adds the criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public void AddCriteria(ICriteria criteria)
        {
            this._criterias.Add(criteria);
        }
        /// <summary>
        /// Removes the criteria.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        public void RemoveCriteria(ICriteria criteria)
        {
            // Removes only the first equal entry and does nothing if the criterion is absent.
            this._criterias.Remove(criteria);
        }

        #endregion
    }

    public class Criteria : Common.ProductCatalog.Product.PropertyUsage, ICriteria
    {
        private string _name;

        public Criteria(Common.Interface.Product.IPropertyUsage property) : base(property)
        {}
        private Criteria() { }

        /// <summary>
        /// Constructor
        /// Case of implicit criteria
        /// </summary>
        public Criteria( string name, string value)
        {
           // Name-value criterion: the stored name overrides the base Name, and DisplayName then
           // shows the value without a unit.
           this._name = name;
           this.Value = value;
        }

        #region IUserCriteria Members
        public Criteria(ICriteria criteria)
            : base(criteria)
        {
            // Copies the implicit flag only; IsSelected and the display name of the new criterion
            // start unset.
            this.IsImplicit = criteria.IsImplicit;
        }
        [XmlIgnore]
        public override string Name
        {
            // A null _name means the criterion wraps a property usage, so the property's own name
            // is used.
            get { return this._name ?? base.Name; }
        }
        [XmlAttribute]
        public bool IsSelected { get; set; }
        [XmlAttribute]
        public bool IsImplicit { get; set; }

        string _displayName;
        [XmlAttribute]
        public string DisplayName
        {
            // Falls back to value and unit, for example "24 V", until a display name is set;
            // name-value criteria have no unit and show the value alone.
            get
            {
                if (this._displayName == null)
                {
                    return this._name != null ? this.Value : this.Value + " " + this.Unit;
                }
                return this._displayName;

                
            }
            set
            {
                this._displayName = value;
            }

        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        [XmlIgnore]
        public string Translation_EN { get; set; }

        [XmlIgnore]
        public string Translation_FR {get;set;}

        #endregion
    }
}
