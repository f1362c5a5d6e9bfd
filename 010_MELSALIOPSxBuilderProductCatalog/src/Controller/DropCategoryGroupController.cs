/*
 * Rule handlers applied to a drop category group configuration. Area-level settings (name,
 * comment, racks, link, power supplies, reserves, slot counts, flags) are stored in Context, and
 * several are also copied onto Scope or the current area configuration. GenerateCategory
 * duplicates a catalog category into the current category group and resets the per-category
 * context before running nested rules. GenerateDrop makes one drop of the generated area current.
 * It collects accessories from nested rules into a fresh list, then attaches them to that drop's
 * first rack. Context keys and shared patterns come from GenerationControllerBase.
 */
using Ancestry.Daisy.Statements;
using MELSALIO.PSxBuilder.Interface.AutoConfiguration.PlantConfiguration;
using MELSALIO.PSxBuilder.Interface.Catalog;
using MELSALIO.PSxBuilder.Interface.Plant;
using MELSALIO.PSxBuilder.ProductCatalog.Catalog;
using MELSALIO.PSxBuilder.ProductCatalog.Controller.Base;
using MELSALIO.PSxBuilder.ProductCatalog.MetaModel;
using System;

namespace MELSALIO.PSxBuilder.ProductCatalog.Controller
{
    public class DropCategoryGroupController : GenerationControllerBase<IDropCategoryGroupConfiguration>
    {
        /// <summary>
        /// Fetched once per controller instance, when the instance is constructed, from the catalog
        /// manager singleton.
        /// </summary>
        private readonly PACCatalog _catalog = Common.ProductCatalog.Catalog.CatalogManager.Instance.GetCatalog<PACCatalog>();

        #region Patern parts constants

        /// <summary>
        /// Area name in area
        /// </summary>
        public const string WITH_AREA_NAME = @"With Name '([\/\w\s-_;,.#]*)'";
        public const string WITH_AREA_COMMENT = @"With AreaComment '([\/\w\s-_;,.#]*)'";

        /// <summary>
        /// Main rack reference
        /// </summary>
        public const string WITH_MAIN_RACK_SELECTION = @"With MainRack '([a-zA-Z0-9]+)'";

        /// <summary>
        /// Extended rack reference
        /// </summary>
        public const string WITH_EXTENDED_RACK_SELECTION = @"With ExtendedRack '([a-zA-Z0-9]+)'";

        /// <summary>
        /// Power supply product reference
        /// </summary>
        public const string WITH_POWER_SUPPLY_PRODUCT = @"With PowerSupplyProduct '([a-zA-Z0-9]+)'";

        /// <summary>
        /// Bound to WithExternalPowerSupply, so the captured profile reference becomes the external
        /// power supply.
        /// </summary>
        public const string WITH_PRODUCT_PROFILE = @"With ProductProfile '([a-zA-Z0-9]+)'";

        /// <summary>
        /// Minimal drop count
        /// </summary>
        public const string WITH_MINIMUM_DROP_NUMBER = @"With MinimumRackNumber (\d+)";

        /// <summary>
        /// Global channel count
        /// </summary>
        public const string WITH_GLOBAL_CHANNEL_COUNT = @"With GlobalChannelCount (\d+)";

        /// <summary>
        /// Digital channel reserve
        /// </summary>
        public const string WITH_DIGITAL_CHANNEL_RESERVE = @"With DigitalChannelReserve (\d+)";

        /// <summary>
        /// Analogic channel reserve
        /// </summary>
        public const string WITH_ANALOGIC_CHANNEL_RESERVE = @"With AnalogicChannelReserve (\d+)";

        /// <summary>
        /// Global empty slot count
        /// </summary>
        public const string WITH_GLOBAL_EMPTY_SLOT_COUNT = @"With GlobalEmptySlotCount (\d+)";

        /// <summary>
        /// Ethernet rack mode
        /// </summary>
        public const string WITH_IS_ETHERNET_RACK = @"With IsEthernetRack 'True'";

        /// <summary>
        /// No extended rack
        /// </summary>
        public const string WITH_NO_EXTENDED_RACK = @"With NoExtendedRack 'True'";

        /// <summary>
        /// Matches only the literal 'True'. Any other value leaves the ruggedized flag unset.
        /// </summary>
        public const string WITH_IS_RUGGEDIZED = @"With IsRuggedized 'True'";

        /// <summary>
        /// The captured reference is stored both in Context and on Scope by WithHsbyLink.
        /// </summary>
        public const string WITH_HSBY_LINK = @"With HsbyLink '([a-zA-Z0-9]+)'";

        #endregion Patern parts constants

        #region Rules definition

        /// <summary>
        /// Proccess generate category
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        [Matches(GENERATE_CATEGORY_X)]
        public bool GenerateCategory(string key, Func<IDropCategoryGroupConfiguration, bool> proceed)
        {
            // Any failure, such as a missing area, category group or catalog model, is caught.
            // True is still returned, and proceed does not run.
            try
            {
                var area = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
                var categoryGroup = Context.Get<ICategoryGroupConfiguration>(CONTEXT_CURRENT_CATEGORY_GROUP);
                // The model is found by the current area's name plus the key. The duplicate, not
                // the catalog model, is what gets added and made current.
                var model = _catalog.GetCategoryMetaModelFrom(area.Name, key);
                var category = model.Duplicate();

                // add category to area
                categoryGroup.AddCategory(category);
                // Resets per-category state before nested rules run, so the previous category's
                // flag, channel count and quantity do not carry over. Nested With rules then
                // overwrite these values.
                Context[CONTEXT_USING_AUTOMATIC_SELECTION] = false;
                Context[CONTEXT_CHANNEL_COUNT] = 0;
                Context[CONTEXT_CURRENT_CATEGORY] = category;
                Context[CONTEXT_CURRENT_QUANTITY] = 0;

                // Scope, not the new category, is passed on. Nested rules reach the category
                // through CONTEXT_CURRENT_CATEGORY.
                proceed(Scope);
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Proccess generate drop
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [Matches(GENERATE_DROP_X)]
        public bool GenerateDrop(int id, Func<IDrop, bool> proceed)
        {
            try
            {
                // The captured id indexes DropList directly, so Generate Drop 0 selects the first
                // entry. An id outside the list throws, which is caught, and nothing else runs.
                var area = Context.Get<IDropArea>(CONTEXT_CURRENT_GENERATED_AREA);

                var drop = area.DropList[id];

                Context[CONTEXT_CURRENT_DROP] = drop;
                // Only the drop's first rack is made current and receives the collected
                // accessories.
                var rack = drop.RackList[0];
                Context[CONTEXT_CURRENT_RACK] = rack;

                #region Configure accessory dictionnary

                // A fresh list per drop, so accessories from one drop never reach another. Nested
                // rules add to it through CONTEXT_ACCESSORY_LIST.
                var accessoryList = new System.Collections.Generic.List<IAccessoryPackage>();
                Context[CONTEXT_ACCESSORY_LIST] = accessoryList;

                #endregion Configure accessory dictionnary

                // Unlike the other handlers, proceed receives the drop itself rather than Scope.
                proceed(drop);

                #region Set accessory to parent

                // Accessories are attached only after all nested rules finish. If proceed throws,
                // none are attached.
                foreach (var accessory in accessoryList)
                {
                    rack.AccessoryPackageListDataModel.Add(accessory);
                }

                #endregion Set accessory to parent
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Set area name
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        [Matches(WITH_AREA_NAME)]
        public bool WithAreaName(string name)
        {
            // Stored even when no area has been generated yet, so the name is still available
            // later through Context.
            Context[CONTEXT_AREA_NAME] = name;
            var area = Context.Get<IDropArea>(CONTEXT_CURRENT_GENERATED_AREA);
            // With no generated area, only the context value is set.
            if (area == null)
            {
                return true;
            }
            area.Name = name;
            // Keeps every drop's AreaName equal to the area's new name.
            foreach (var drop in area.DropList)
            {
                drop.AreaName = name;
            }
            return true;
        }

        [Matches(WITH_AREA_COMMENT)]
        public bool WithAreaComment(string comment)
        {
            Context[CONTEXT_AREA_COMMENT] = comment;
            return true;
        }

        /// <summary>
        /// Rack selection for main rack
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        [Matches(WITH_MAIN_RACK_SELECTION)]
        public bool WithMainRack(string reference)
        {
            // Kept both in Context, for other rules, and on Scope as the selected first rack.
            Context[CONTEXT_MAIN_RACK_SELECTION] = reference;
            Scope.SelectedFirstRack = reference;
            return true;
        }

        [Matches(WITH_HSBY_LINK)]
        public bool WithHsbyLink(string reference)
        {
            Context[CONTEXT_HSBY_LINK_SELECTION] = reference;
            Scope.SelectedHsbyLink = reference;
            return true;
        }

        /// <summary>
        /// Rack selection for extended rack
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        [Matches(WITH_EXTENDED_RACK_SELECTION)]
        public bool WithExtendedRack(string reference)
        {
            Context[CONTEXT_EXTENDED_RACK_SELECTION] = reference;
            Scope.SelectedExtendedRack = reference;
            return true;
        }

        /// <summary>
        /// Select the power supply to use for islands
        /// </summary>
        /// <param name="reference"></param>
        /// <returns></returns>
        [Matches(WITH_POWER_SUPPLY_PRODUCT)]
        public bool WithPowerSupply(string reference)
        {
            // Stored only in Context, not on Scope.
            Context[CONTEXT_POWER_SUPPLY] = reference;
            return true;
        }

        [Matches(WITH_PRODUCT_PROFILE)]
        public bool WithExternalPowerSupply(string reference, Func<IDropCategoryGroupConfiguration, bool> proceed)
        {
            // Quantity defaults to 1. A nested With Quantity rule inside proceed replaces it, and
            // the quantity current after proceed becomes the external supply quantity. For
            // example, a nested With Quantity 3 yields 3. There is no catch, so exceptions
            // propagate, and the current quantity stays modified.
            Context[CONTEXT_CURRENT_QUANTITY] = 1;
            Context[CONTEXT_EXTERNAL_POWER_SUPPLY] = reference;
            // A null proceed keeps the default quantity of 1.
            proceed?.Invoke(Scope);
            Context[CONTEXT_EXTERNAL_POWER_SUPPLY_QUANTITY] = Context[CONTEXT_CURRENT_QUANTITY];

            return true;
        }

        /// <summary>
        /// Set the minimum drop number to generate
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        [Matches(WITH_MINIMUM_DROP_NUMBER)]
        public bool WithMinimumDropNumber(int number)
        {
            // Stored in Context and copied onto Scope.
            Context[CONTEXT_MINIMUM_DROP_NUMBER] = number;
            Scope.MinimumDropNumber = number;
            return true;
        }

        /// <summary>
        /// Set the digital channel reserve to use for islands
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        [Matches(WITH_DIGITAL_CHANNEL_RESERVE)]
        public bool WithDigitalChannelReserve(int number)
        {
            Context[CONTEXT_DIGITAL_CHANNEL_RESERVE] = number;
            // Written through to the current area configuration. If none is available, the
            // assignment fails with an exception that is not caught here.
            var configuration = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
            configuration.DigitalChannelReserve = number;
            return true;
        }

        /// <summary>
        /// Set the analogic channel reserve to use for islands
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        [Matches(WITH_ANALOGIC_CHANNEL_RESERVE)]
        public bool WithAnalogicChannelReserve(int number)
        {
            Context[CONTEXT_ANALOGIC_CHANNEL_RESERVE] = number;
            // Same write-through as the digital reserve, and it fails the same way without a
            // current area configuration.
            var configuration = Context.Get<IAreaConfiguration>(CONTEXT_CURRENT_AREA_CONFIGURATION);
            configuration.AnalogicChannelReserve = number;
            return true;
        }

        /// <summary>
        /// Set the global empty slot count to generate
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        [Matches(WITH_GLOBAL_EMPTY_SLOT_COUNT)]
        public bool WithGlobalEmptySlotCount(int number)
        {
            // Stored in Context and copied onto Scope.
            Context[CONTEXT_GLOBAL_EMPTY_SLOT_COUNT] = number;
            Scope.GlobalEmptySlotCount = number;
            return true;
        }

        /// <summary>
        /// Is on ethernet rack mode
        /// </summary>
        /// <returns></returns>
        [Matches(WITH_IS_ETHERNET_RACK)]
        public bool WithIsEthernetRack()
        {
            return true;
        }

        /// <summary>
        /// Dont want extended rack for this distributed area
        /// </summary>
        /// <returns></returns>
        [Matches(WITH_NO_EXTENDED_RACK)]
        public bool WithNoExtendedRack()
        {
            // Sets the flag in both Context and Scope. Nothing here clears it once set.
            Context[CONTEXT_NO_EXTENDED_RACK] = true;
            Scope.NoExtendedRack = true;
            return true;
        }

        /// <summary>
        /// Is ruggedized rack
        /// </summary>
        /// <returns></returns>
        [Matches(WITH_IS_RUGGEDIZED)]
        public bool WithIsRuggedized()
        {
            // Only Context is set. GetCpu reads this flag to switch to the module's ruggedized
            // reference.
            Context[CONTEXT_IS_RUGGEDIZED] = true;
            return true;
        }

        #endregion Rules definition
    }
}
