/*
 * Groups criteria under a named category that XML serialization writes as a Category element. The
 * criteria live in one private list changed through AddCriteria, RemoveCriteria and Clear.
 * Criterias exposes that list through IEnumerable. SerializedCriterias gives serialization an
 * array copy on read and replaces the whole list on write.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Model;

namespace MELSALIO.PSxBuilder.AppConverter.V2.Product
{
    [XmlType("Category")]
    public class CriteriaCategory : DynamicPropertyList, ICriteriaCategory
    {
        public CriteriaCategory()
        {
            _criterias = new List<ICriteria>();
        }

        [XmlAttribute]
        public string Name { get; set; }

        [XmlIgnore]
        public string DisplayName { get; set; }


        private List<ICriteria> _criterias = new List<ICriteria>();

        [XmlIgnore]
        public IEnumerable<ICriteria> Criterias
        {
            get
            {
                return _criterias;
            }
        }

        /// <summary>
        /// Each item is written as a Criteria element. Assigning a null array keeps the current
        /// list, and every item must cast to ICriteria or the cast throws.
        /// </summary>
        [XmlElement(typeof(Criteria))]
        [XmlElement]
        public object[] SerializedCriterias
        {
            get
            {
                return _criterias.ToArray();
            }
            set
            {
                if (value == null) return;
                _criterias = value.Cast<ICriteria>().ToList();
            }
        }

        public void Clear()
        {
            _criterias.Clear();
        }

        public void AddCriteria(ICriteria criteria)
        {
            // Debug.Assert is compiled out of release builds, so there a null criterion is added
            // without complaint.
            System.Diagnostics.Debug.Assert(criteria != null);
            _criterias.Add(criteria);
        }

        public void RemoveCriteria(ICriteria criteria)
        {
            System.Diagnostics.Debug.Assert(criteria != null);
            // Removes the first equal entry; a criterion not in the list is ignored.
            _criterias.Remove(criteria);
        }
    }
}
