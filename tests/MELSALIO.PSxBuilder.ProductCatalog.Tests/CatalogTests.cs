/*
 * Checks the PAC catalog loaded through the catalog manager singleton. It covers products read by
 * reference with member and dynamic properties, the template area list, rule-engine queries,
 * filtering by user criteria against a profile, and two field models' rules for read-only channels
 * and segment lists. The environment field's initializer makes sure the shared test environment
 * exists before any test fetches the catalog, and the Catalog property asks the manager again on
 * every read.
 */
using System.Linq;
using MELSALIO.Common.Interface.Product;
using MELSALIO.Common.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.Interface.Product;
using MELSALIO.PSxBuilder.Interface.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Category;
using MELSALIO.PSxBuilder.ProductCatalog.Field;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using MELSALIO.PSxBuilder.ProductCatalog.Product;
using MELSALIO.PSxBuilder.ProductCatalog.Product.Module;
using MELSALIO.PSxBuilder.ProductCatalog.RuleEngine;
using Xunit;

namespace MELSALIO.PSxBuilder.ProductCatalog.Tests
{
    /// <summary>
    /// The PAC catalog that ships with the program (Resources\Catalog\PACCatalog), loaded through the catalog manager.
    /// </summary>
    public class CatalogTests
    {
        /// <summary>
        /// A field initializer, so the environment is touched before each test body runs; the field
        /// itself is not read.
        /// </summary>
        private readonly MELSALIO.PSxBuilder.Utilities.BuilderEnvironment _environment = MELSALIO.PSxBuilder.Tests.TestBuilderEnvironment.Instance;

        private static PACCatalog Catalog
        {
            get { return CatalogManager.Instance.GetCatalog<PACCatalog>(); }
        }

        [Fact]
        public void ShippedCatalogLoadsWithItsProductsAndTemplateAreas()
        {
            PACCatalog catalog = Catalog;

            Assert.NotNull(catalog);
            Assert.Equal(CatalogFamily.PAC_EDITION, catalog.Family);
            // The catalog is fully loaded by the time it is fetched.
            Assert.True(catalog.IsInitialized);

            MXXModule cpu = catalog.GetProductFromReference<MXXModule>("BMEP582040");
            Assert.Equal(MXXModule.CPU_MODULE, cpu.Type);
            Assert.Equal("M580", cpu.Family);
            // MaxDigitalIO is read as an int from the product's dynamic properties.
            Assert.Equal(3072, cpu.GetPropertyValue<int>(MXXModule.MAX_DIGITAL_IO));

            Rack rack = catalog.GetProductFromReference<Rack>("BMXXBP0800");
            // References in this catalog have no spaces, unlike those in the hardware catalogs.
            Assert.Equal(9, rack.SlotNumber);

            // The template areas, in this order.
            Assert.Equal(new[] { "Local", "Remote", "Distributed" }, catalog.GetAreaMetaModels().Select(area => area.Name));
            // The PAC family holds only this one catalog.
            Assert.Equal(new[] { PSxBuilderCatalogManager.PAC_CATALOG_NAME }, CatalogManager.Instance.GetCatalogNames(CatalogFamily.PAC_EDITION));
        }

        [Fact]
        public void EmptyCellOfADescribedColumnTakesTheFallbackValue()
        {
            // The power supply leaves MaxDigitalIO empty: the property is there, undefined, with the Description's
            // fallback value.
            IProduct powerSupply = Catalog.GetProductFromReference<MXXModule>("BMXCPS2000");

            IPropertyUsage maxDigital = powerSupply.PropertyList.Single(property => property.Name == MXXModule.MAX_DIGITAL_IO);
            Assert.False(maxDigital.IsDefined);
            Assert.Equal("0", maxDigital.Value);
        }

        [Fact]
        public void RuleFiltersTheCatalogProducts()
        {
            // The query form is "Get <type> list WHERE", with conditions joined by AND; the type
            // may be given as an interface name.
            var cpus = Engine.GetInstance().Execute<IMXXModule>("Get IMXXModule list WHERE Type = CPU_MODULE AND Family = M580", Catalog);

            Assert.Equal(new[] { "BMEH582040", "BMEP582040" }, cpus.Select(cpu => cpu.Reference).OrderBy(reference => reference));
        }

        [Fact]
        public void RuleFiltersOnACriteriaColumnAndOnAList()
        {
            // Voltage is a criteria column described on the Description sheet (a dynamic property, not a member).
            var modules = Engine.GetInstance().Execute<IMXXModule>("Get MXXModule list WHERE Voltage = 24 VDC AND Type IN (DIGITAL_MODULE;ANALOGIC_MODULE)", Catalog);

            // IN takes values separated by semicolons, and values stand unquoted even when they
            // contain spaces, such as "24 VDC".
            Assert.Equal(new[] { "BMXAMI0410", "BMXDDI1602", "BMXDDI3202K", "BMXDDO1602" }, modules.Select(module => module.Reference).OrderBy(reference => reference));
        }

        [Fact]
        public void SelectionThatLeavesNoProductIsStillOffered()
        {
            // The only 100-120 VAC module is already in the profile, so the user's choice matches nothing.
            var profile = new Profile { CatalogName = "PACCatalog" };
            profile.AddPackage(new ItemPackage { CatalogName = "PACCatalog", Family = "MXXModule", Reference = "BMXDAI1604", Quantity = 1 });
            var voltage = new CriteriaCategory { Name = "Voltage" };
            voltage.AddCriteria(new Criteria("Voltage", "100-120 VAC"));

            // The result carries both the matching products and the filter as offered back to the
            // user.
            var result = Catalog.FilterByCategoryList<MXXModule>(new UserFilter(new ICriteriaCategory[] { voltage }), profile, null);

            Assert.Empty(result.ProductList);
            ICriteriaCategory offered = Assert.Single(result.Filter.Categories);
            // The user's selected criterion is kept in the offered filter even though no product
            // matches it.
            Assert.Equal(new[] { "100-120 VAC" }, offered.Criterias.Where(criteria => criteria.IsSelected).Select(criteria => criteria.Value));
        }

        [Fact]
        public void ChannelAddedUnderAutomaticGenerationIsReadOnly()
        {
            var category = new AutomaticChannelPackageCategoryModel(null);
            var channels = new ChannelPackageListFieldModel(new FieldAssociation { Field = "ChannelCountList" });
            category.AddField(channels);
            category.AddField(new StringSelectionFieldModel(new FieldAssociation { Field = "AutomaticGenerationProfile" }) { Value = "Automatic" });
            category.AddField(new IntegerFieldModel(new FieldAssociation { Field = "GlobalChannelCount" }));

            // The channel is added after the "AutomaticGenerationProfile" field is set to
            // "Automatic", which is why it comes out read-only.
            channels.AddValue(new ChannelPackageFieldModel(channels.Association));

            Assert.True(channels.Value.Single().IsReadOnly);
        }

        [Fact]
        public void SegmentAddedToAnEmptiedSegmentListIsAnEmptySegment()
        {
            var segments = new ChannelPackageSegmentListFieldModel(new FieldAssociation { Field = "ChannelCountList" });
            segments.RemoveLastSegment();

            // AddNewSegment on an emptied list yields exactly one segment.
            segments.AddNewSegment();

            Assert.Equal(1, segments.SegmentCount);
        }

        [Fact]
        public void RuleOnAnUnknownProductClassGivesNoProducts()
        {
            var products = Engine.GetInstance().Execute<IProduct>("Get NoSuchModule list WHERE Type = CPU_MODULE", Catalog);

            // An unknown product class in a rule gives an empty result rather than an exception.
            Assert.Empty(products);
        }
    }
}
