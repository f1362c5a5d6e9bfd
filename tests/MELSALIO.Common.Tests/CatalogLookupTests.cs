/*
 * Checks the lookups that CatalogFactory and CatalogManager make by type, using two small types
 * declared below: a catalog manager marked with the CatalogManager attribute that serves one
 * catalog named "Test", and an empty catalog class. CatalogFactory builds a catalog from its class
 * name alone. CatalogManager.Instance hands GetCatalog, the generic GetCatalog and GetCatalogNames
 * on to the manager it finds. That manager keeps a single catalog instance in a field, so every
 * lookup that succeeds returns the same object. The last test pins TypeHelper's default values for
 * a reference type and a value type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELSALIO.Common.Interface.Catalog;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.Common.ProductCatalog.Core;
using MELSALIO.Common.Utilities;
using Xunit;

namespace MELSALIO.Common.Tests
{
    public class CatalogLookupTests
    {
        [Fact]
        public void CatalogClassIsBuiltFromItsNameThroughTypeHelper()
        {
            // The string is the bare class name of LookupTestCatalog, with no namespace; the next
            // line checks that the factory built that very type.
            ICatalog catalog = CatalogFactory.Instance.Build("LookupTestCatalog");

            Assert.IsType<LookupTestCatalog>(catalog);
            // An unknown class name yields null rather than an exception.
            Assert.Null(CatalogFactory.Instance.Build("NoSuchCatalog"));
        }

        [Fact]
        public void CatalogManagerForwardsToTheManagerFoundThroughTypeHelper()
        {
            // This call reaches LookupTestCatalogManager.GetCatalog(string), which matches only
            // the exact name "Test".
            ICatalog catalog = CatalogManager.Instance.GetCatalog("Test");

            Assert.Equal("Test", catalog.Name);
            // The same object comes back because the manager holds one catalog and the generic
            // lookup only casts it with as.
            Assert.Same(catalog, CatalogManager.Instance.GetCatalog<LookupTestCatalog>());
            // With no family, the manager returns the name of every catalog it holds, and it holds
            // one.
            Assert.Equal(new[] { "Test" }, CatalogManager.Instance.GetCatalogNames());
        }

        [Fact]
        public void DefaultValueOfAReferenceTypeIsNull()
        {
            // default(T) is null for string and 0 for int.
            Assert.Null(TypeHelper.GetDefaultValue<string>());
            Assert.Equal(0, TypeHelper.GetDefaultValue<int>());
        }
    }

    /// <summary>
    /// The one catalog manager of this assembly, found by CatalogManager through its attribute.
    /// </summary>
    [CatalogManager]
    internal sealed class LookupTestCatalogManager : ICatalogManager
    {
        /// <summary>
        /// The one catalog this manager serves, created with the manager. Family is set to an empty
        /// string rather than left null.
        /// </summary>
        private readonly LookupTestCatalog _catalog = new LookupTestCatalog { Name = "Test", Family = string.Empty };

        public TCatalogType GetCatalog<TCatalogType>() where TCatalogType : class, ICatalog
        {
            // as yields null when TCatalogType is neither LookupTestCatalog nor a type it derives
            // from or implements, so other catalog types give null instead of throwing.
            return this._catalog as TCatalogType;
        }

        public ICatalog GetCatalog(string catalogName)
        {
            // string == compares ordinally and case-sensitively: "test", any other name and null
            // all give null.
            return catalogName == this._catalog.Name ? this._catalog : null;
        }

        public IEnumerable<ICatalog> GetCatalogs(string familyName = null)
        {
            // familyName is ignored, so every family, null included, gets the one catalog.
            return new ICatalog[] { this._catalog };
        }

        public string[] GetCatalogNames(string familyName = null)
        {
            // The names are derived from GetCatalogs, so the two lists cannot disagree, and the
            // family is ignored here as well.
            return this.GetCatalogs(familyName).Select(catalog => catalog.Name).ToArray();
        }

        public IProduct GetProductFromReference(string reference)
        {
            // Reference lookups in this manager find nothing: null, null and an empty sequence.
            return null;
        }

        public IDynamicPropertyList GetObjectFromReference(string reference)
        {
            return null;
        }

        public IEnumerable<IProduct> GetProductsFromReference(string reference)
        {
            return Enumerable.Empty<IProduct>();
        }
    }

    /// <summary>
    /// An empty catalog class, built by its name.
    /// </summary>
    public sealed class LookupTestCatalog : DynamicPropertyList, ICatalog
    {
        public string Name { get; set; }

        public string Family { get; set; }

        /// <summary>
        /// The catalog holds no objects. The two collection properties return a new empty instance
        /// on each read, so anything added to them is dropped.
        /// </summary>
        public int ObjectCount { get { return 0; } }

        public IEnumerable<IDynamicPropertyList> ObjectList { get { return Enumerable.Empty<IDynamicPropertyList>(); } }

        public Dictionary<string, IEnumerable<IDynamicPropertyList>> ObjectTableAssociation { get { return new Dictionary<string, IEnumerable<IDynamicPropertyList>>(); } }

        public List<string> VisibleTableList { get { return new List<string>(); } }

        public void AddObject(IDynamicPropertyList item)
        {
            // Objects cannot be added, so the catalog stays empty.
            throw new NotSupportedException();
        }

        public void AddObjectList(IEnumerable<IDynamicPropertyList> items)
        {
            throw new NotSupportedException();
        }

        public bool TryGetObjectList(Type type, out IEnumerable<IDynamicPropertyList> foundList, bool checkForInheritance = true)
        {
            // No type has an object list here, whatever type or inheritance flag is passed.
            foundList = null;
            return false;
        }

        public TProductType GetProductFromReference<TProductType>(string reference) where TProductType : IDynamicPropertyList
        {
            // default(TProductType) is null when the product type is a reference type.
            return default(TProductType);
        }

        public IDynamicPropertyList GetObjectFromReference(string reference, string objectType = null)
        {
            return null;
        }

        public T GetProductFromFieldName<T>(string fieldName, string fieldValue) where T : IDynamicPropertyList
        {
            return default(T);
        }

        public void Initialize()
        {
        }
    }
}
