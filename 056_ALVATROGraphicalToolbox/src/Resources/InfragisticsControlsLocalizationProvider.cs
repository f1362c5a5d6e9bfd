/*
 * Copies culture-specific strings from the application's own resource managers into the static
 * string tables of five Infragistics WPF assemblies: the shared resources, DataPresenter,
 * DockManager, Editors and Ribbon. This lets the library's built-in captions, tooltips, prompts
 * and error messages follow the culture chosen through the localization provider. After
 * construction, Initialize must be called once; it subscribes to the provider's CultureChanged
 * event and immediately performs a push for the current culture. Every push runs the same five
 * copy methods in a fixed order. Each method fetches one resource manager by key and copies a
 * fixed list of names under the provider's current culture; one DockManager entry picks its source
 * key from an application setting.
 */
using System;
using System.Configuration;
using System.Globalization;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DockManager;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Ribbon;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Localization;
using ALVATRO.ToolPattern.Resources;
using Customizer = Infragistics.Windows.Resources.Customizer;

namespace ALVATRO.GraphicalToolbox.Resources
{
    /// <summary>
    /// Class responsible for handling Infragistics controls at the localization provider culture changed event.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class exists because we rely on the Infragistics Culture property which is shared by all the controls
    /// provided by Infragistics. The optional use of this resource provider needs to be administered external to
    /// the controls themselves.
    /// </para>
    /// </remarks>
    class InfragisticsControlsLocalizationProvider : IInitializable
    {
        /// <summary>
        /// The resource manager resource key for Infragistics controls.
        /// </summary>
        private const string InfragisticsControlsResourcesKey = "http://zallanex-electric.com/graphicaltoolbox/controls/infragisticscontrols";

        /// <summary>
        /// The resource manager resource key for Infragistics Data Presenter controls.
        /// </summary>
        private const string InfragisticsDataPresenterResourcesKey = "http://zallanex-electric.com/graphicaltoolbox/controls/infragisticsdatapresenter";

        /// <summary>
        /// The resource manager resource key for Infragistics Dock Manager controls.
        /// </summary>
        private const string InfragisticsDockManagerResourcesKey = "http://zallanex-electric.com/graphicaltoolbox/controls/infragisticsdockmanager";

        /// <summary>
        /// The resource manager resource key for Infragistics Editors controls.
        /// </summary>
        private const string InfragisticsEditorsResourcesKey = "http://zallanex-electric.com/graphicaltoolbox/controls/infragisticseditors";

        /// <summary>
        /// The resource manager resource key for Infragistics Ribbon controls.
        /// </summary>
        private const string InfragisticsRibbonResourcesKey = "http://zallanex-electric.com/graphicaltoolbox/controls/infragisticsribbon";

        /// <summary>
        /// The localization provider.
        /// </summary>
        private readonly ILocalizationProvider localizationProvider;

        /// <summary>
        /// The resource provider.
        /// </summary>
        private readonly IResourceProvider resourceProvider;

        /// <summary>
        /// Whether the object has been initialized.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Creates a new <see cref="InfragisticsControlsLocalizationProvider"/> object.
        /// </summary>
        /// <param name="localizationProvider">The localization provider.</param>
        /// <param name="resourceProvider">The resource provider.</param>
        public InfragisticsControlsLocalizationProvider(ILocalizationProvider localizationProvider, IResourceProvider resourceProvider)
        {
            // Both dependencies go through Requires.NotNull before anything is stored. Nothing
            // later in the class tests them again. The culture handler reads
            // localizationProvider.Culture five times per push and indexes resourceProvider five
            // times per push, so whatever instances are accepted here are the ones every later
            // push depends on.
            Requires.NotNull(localizationProvider, "localizationProvider");
            // The resource provider is only ever used through its indexer, with one of the five
            // private key constants. The provider passed here must therefore be able to return a
            // resource manager for each of those keys, or the matching copy method has nothing to
            // read from.
            Requires.NotNull(resourceProvider, "resourceProvider");

            // Both fields are readonly, so the provider pair is fixed for the object's lifetime.
            // To localize against a different localization or resource provider, a new instance
            // has to be created and initialized; this one cannot be redirected.
            this.localizationProvider = localizationProvider;
            // The constructor only stores references. No subscription and no string copying happen
            // until Initialize is called, so a constructed but uninitialized instance has no
            // effect on any Infragistics control.
            this.resourceProvider = resourceProvider;
        }

        /// <summary>
        /// Initializes the provider.
        /// </summary>
        public void Initialize()
        {
            // This guard makes Initialize idempotent. Without it, a second call would attach the
            // handler a second time, so every CultureChanged raise would rewrite all strings
            // twice. The second call would also run an extra full push of several hundred lookups
            // and assignments.
            if (!isInitialized)
            {
                // Subscribing before the explicit push means that a CultureChanged raised at any
                // point after this line is handled. The handler ignores its arguments and re-reads
                // everything from the providers, so a push triggered by the event and the explicit
                // one below produce identical strings for the same culture.
                localizationProvider.CultureChanged += OnLocalizationProviderCultureChanged;
                // The event only reports later changes, so the culture that is current at
                // initialization has to be applied here explicitly. EventArgs.Empty is enough
                // because the handler takes the culture from localizationProvider.Culture, not
                // from its arguments. Passing this as sender has no effect on the outcome for the
                // same reason.
                OnLocalizationProviderCultureChanged(this, EventArgs.Empty);
                // The flag is set only after the first full push has returned. It therefore marks
                // that both the subscription and the initial copy for the starting culture have
                // completed.
                isInitialized = true;
            }
        }

        /// <summary>
        /// Handles the localization provider culture change event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="args">The event data.</param>
        private void OnLocalizationProviderCultureChanged(object sender, EventArgs args)
        {
            // Each of the five calls fetches its own resource manager through the provider indexer
            // and reads localizationProvider.Culture afresh. Each call writes to a different
            // Customizer class, so their relative order does not change the final strings. An
            // exception thrown by any lookup or assignment does stop the remaining calls for this
            // push, and later groups keep whatever strings they held before.
            ChangeControlsResources(localizationProvider.Culture, resourceProvider[InfragisticsControlsResourcesKey]);
            // Example: if the provider's culture is de-DE when CultureChanged is raised, this line
            // asks the DataPresenter resource manager for each listed name with de-DE. It then
            // stores the results in the DataPresenter Customizer. The shared-assembly strings set
            // on the previous line went to a separate Customizer class and are not touched here.
            ChangeDataPresenterResources(localizationProvider.Culture, resourceProvider[InfragisticsDataPresenterResourcesKey]);
            // The DockManager push is the only one that also consults application configuration.
            // The TiledMode setting is looked up on every push, whether triggered by Initialize or
            // by a culture change, not once at start-up.
            ChangeDockManagerResources(localizationProvider.Culture, resourceProvider[InfragisticsDockManagerResourcesKey]);
            // Editors strings are copied exactly as the resource manager returns them, with no
            // formatting, trimming or checking in this class. Whatever a translated entry contains
            // is handed to the Editors assembly unchanged.
            ChangeEditorsResources(localizationProvider.Culture, resourceProvider[InfragisticsEditorsResourcesKey]);
            // Ribbon strings are copied last. Localizing a further Infragistics assembly in the
            // same way would need three things: another key constant, another copy method of the
            // same shape, and another call in this handler, because the list of groups is fixed
            // here and not discovered.
            ChangeRibbonResources(localizationProvider.Culture, resourceProvider[InfragisticsRibbonResourcesKey]);
        }
        /// <summary>
        /// Copies strings into the shared Infragistics.Windows.Resources Customizer, reached
        /// through the alias declared among the using directives. Every call passes the same text
        /// as the Customizer name and as the resource key. The resource file behind this key must
        /// therefore contain entries named exactly like the Infragistics strings; an entry under
        /// any other name is never read, and an Infragistics name not listed here is never
        /// customized by this method.
        /// </summary>
        private void ChangeControlsResources(CultureInfo currentCulture, IResourceManager resourceManager)
        {
            // This name appears again in ChangeDockManagerResources. The two lookups go to
            // different resource managers and are stored in different Customizer classes. The
            // shared close-button tooltip and the DockManager one can therefore carry different
            // translations even though the name is identical.
            Customizer.SetCustomizedString("CloseButtonToolTip", resourceManager.GetString("CloseButtonToolTip", currentCulture));
            // The ComparisonCondition_* entries start here and run through TopPercentile. They are
            // followed by a parallel ComparisonOperator_* list with the same suffixes. The two
            // lists must be kept in step when an operator is added, since each name is copied
            // individually and none is derived from another.
            Customizer.SetCustomizedString("ComparisonCondition_Bottom", resourceManager.GetString("ComparisonCondition_Bottom", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_BottomPercentile", resourceManager.GetString("ComparisonCondition_BottomPercentile", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_Contains", resourceManager.GetString("ComparisonCondition_Contains", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_DoesNotContain", resourceManager.GetString("ComparisonCondition_DoesNotContain", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_DoesNotEndWith", resourceManager.GetString("ComparisonCondition_DoesNotEndWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_DoesNotMatch", resourceManager.GetString("ComparisonCondition_DoesNotMatch", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_DoesNotStartWith", resourceManager.GetString("ComparisonCondition_DoesNotStartWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_EndsWith", resourceManager.GetString("ComparisonCondition_EndsWith", currentCulture));
            // Example: suppose the resource manager holds ComparisonCondition_Equals for en-US and
            // es-ES. A push with es-ES stores the Spanish text under this name, and a later push
            // with en-US stores the English text over it. The value in effect is the one from the
            // most recent push.
            Customizer.SetCustomizedString("ComparisonCondition_Equals", resourceManager.GetString("ComparisonCondition_Equals", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_GreaterThan", resourceManager.GetString("ComparisonCondition_GreaterThan", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_GreaterThanOrEqualTo", resourceManager.GetString("ComparisonCondition_GreaterThanOrEqualTo", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_LessThan", resourceManager.GetString("ComparisonCondition_LessThan", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_LessThanOrEqualTo", resourceManager.GetString("ComparisonCondition_LessThanOrEqualTo", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_Like", resourceManager.GetString("ComparisonCondition_Like", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_Match", resourceManager.GetString("ComparisonCondition_Match", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_NotEquals", resourceManager.GetString("ComparisonCondition_NotEquals", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_NotLike", resourceManager.GetString("ComparisonCondition_NotLike", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_StartsWith", resourceManager.GetString("ComparisonCondition_StartsWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_Top", resourceManager.GetString("ComparisonCondition_Top", currentCulture));
            Customizer.SetCustomizedString("ComparisonCondition_TopPercentile", resourceManager.GetString("ComparisonCondition_TopPercentile", currentCulture));
            // This starts the second half of the pair, with one name per suffix used in the
            // ComparisonCondition_* block above. Each name is looked up separately, so a
            // translation present for ComparisonCondition_Equals does not fill
            // ComparisonOperator_Equals; the resource file needs both keys.
            Customizer.SetCustomizedString("ComparisonOperator_Bottom", resourceManager.GetString("ComparisonOperator_Bottom", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_BottomPercentile", resourceManager.GetString("ComparisonOperator_BottomPercentile", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_Contains", resourceManager.GetString("ComparisonOperator_Contains", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_DoesNotContain", resourceManager.GetString("ComparisonOperator_DoesNotContain", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_DoesNotEndWith", resourceManager.GetString("ComparisonOperator_DoesNotEndWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_DoesNotMatch", resourceManager.GetString("ComparisonOperator_DoesNotMatch", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_DoesNotStartWith", resourceManager.GetString("ComparisonOperator_DoesNotStartWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_EndsWith", resourceManager.GetString("ComparisonOperator_EndsWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_Equals", resourceManager.GetString("ComparisonOperator_Equals", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_GreaterThan", resourceManager.GetString("ComparisonOperator_GreaterThan", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_GreaterThanOrEqualTo", resourceManager.GetString("ComparisonOperator_GreaterThanOrEqualTo", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_LessThan", resourceManager.GetString("ComparisonOperator_LessThan", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_LessThanOrEqualTo", resourceManager.GetString("ComparisonOperator_LessThanOrEqualTo", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_Like", resourceManager.GetString("ComparisonOperator_Like", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_Match", resourceManager.GetString("ComparisonOperator_Match", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_NotEquals", resourceManager.GetString("ComparisonOperator_NotEquals", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_NotLike", resourceManager.GetString("ComparisonOperator_NotLike", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_StartsWith", resourceManager.GetString("ComparisonOperator_StartsWith", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_Top", resourceManager.GetString("ComparisonOperator_Top", currentCulture));
            Customizer.SetCustomizedString("ComparisonOperator_TopPercentile", resourceManager.GetString("ComparisonOperator_TopPercentile", currentCulture));
            Customizer.SetCustomizedString("ComplementCondition", resourceManager.GetString("ComplementCondition", currentCulture));
            // The ConditionGroup_* names include the two logical connectives AND and OR as
            // separate entries. A culture's resource file needs both entries for both connectives
            // to be customized.
            Customizer.SetCustomizedString("ConditionGroup_Description", resourceManager.GetString("ConditionGroup_Description", currentCulture));
            Customizer.SetCustomizedString("ConditionGroup_Group", resourceManager.GetString("ConditionGroup_Group", currentCulture));
            Customizer.SetCustomizedString("ConditionGroup_Logical_AND", resourceManager.GetString("ConditionGroup_Logical_AND", currentCulture));
            Customizer.SetCustomizedString("ConditionGroup_Logical_OR", resourceManager.GetString("ConditionGroup_Logical_OR", currentCulture));
            // This name is customized along with the runtime strings. Like every other assignment
            // here, it only takes effect in a process where an instance of this class has been
            // created and initialized.
            Customizer.SetCustomizedString("DesignTime_SampleData_String", resourceManager.GetString("DesignTime_SampleData_String", currentCulture));
            // The Filter_* names begin here. Like every lookup in this class, they receive the
            // provider's culture as an explicit argument. Which culture is requested therefore
            // does not depend on the thread's current UI culture.
            Customizer.SetCustomizedString("Filter_IncompatibleOperand", resourceManager.GetString("Filter_IncompatibleOperand", currentCulture));
            Customizer.SetCustomizedString("Filter_Regex_InvalidPattern", resourceManager.GetString("Filter_Regex_InvalidPattern", currentCulture));
            // Three names cover separate invalid-value cases of the Top operand: greater than 100
            // percent, less than zero and NaN. Each needs its own resource entry, because none of
            // them falls back to another in this code.
            Customizer.SetCustomizedString("Filter_TopOperand_InvalidValue_GreaterThan100Percent", resourceManager.GetString("Filter_TopOperand_InvalidValue_GreaterThan100Percent", currentCulture));
            Customizer.SetCustomizedString("Filter_TopOperand_InvalidValue_LessThanZero", resourceManager.GetString("Filter_TopOperand_InvalidValue_LessThanZero", currentCulture));
            Customizer.SetCustomizedString("Filter_TopOperand_InvalidValue_NaN", resourceManager.GetString("Filter_TopOperand_InvalidValue_NaN", currentCulture));
            Customizer.SetCustomizedString("Filter_WildCard_Empty", resourceManager.GetString("Filter_WildCard_Empty", currentCulture));
            Customizer.SetCustomizedString("Filter_WildCard_InvalidCharClass", resourceManager.GetString("Filter_WildCard_InvalidCharClass", currentCulture));
            // The SpecialFilterOperand_* entries come in pairs: a _Description and a
            // _DisplayContent for each operand, always set one after the other. Adding an operand
            // means adding both names here and to every culture's resource file; otherwise only
            // one half of the pair is customized.
            Customizer.SetCustomizedString("SpecialFilterOperand_AboveAverage_Description", resourceManager.GetString("SpecialFilterOperand_AboveAverage_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_AboveAverage_DisplayContent", resourceManager.GetString("SpecialFilterOperand_AboveAverage_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_BelowAverage_Description", resourceManager.GetString("SpecialFilterOperand_BelowAverage_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_BelowAverage_DisplayContent", resourceManager.GetString("SpecialFilterOperand_BelowAverage_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Blanks_Description", resourceManager.GetString("SpecialFilterOperand_Blanks_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Blanks_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Blanks_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Bottom_Description", resourceManager.GetString("SpecialFilterOperand_Bottom_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Bottom_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Bottom_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_BottomPercentile_Description", resourceManager.GetString("SpecialFilterOperand_BottomPercentile_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_BottomPercentile_DisplayContent", resourceManager.GetString("SpecialFilterOperand_BottomPercentile_DisplayContent", currentCulture));
            // The Last, Next and This variants of Month, Quarter, Week and Year each form their
            // own pair. The block is sorted alphabetically, not grouped by period, so the entries
            // for one period are spread across the list.
            Customizer.SetCustomizedString("SpecialFilterOperand_LastMonth_Description", resourceManager.GetString("SpecialFilterOperand_LastMonth_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastMonth_DisplayContent", resourceManager.GetString("SpecialFilterOperand_LastMonth_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastQuarter_Description", resourceManager.GetString("SpecialFilterOperand_LastQuarter_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastQuarter_DisplayContent", resourceManager.GetString("SpecialFilterOperand_LastQuarter_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastWeek_Description", resourceManager.GetString("SpecialFilterOperand_LastWeek_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastWeek_DisplayContent", resourceManager.GetString("SpecialFilterOperand_LastWeek_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastYear_Description", resourceManager.GetString("SpecialFilterOperand_LastYear_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_LastYear_DisplayContent", resourceManager.GetString("SpecialFilterOperand_LastYear_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Month_Description", resourceManager.GetString("SpecialFilterOperand_Month_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Month_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Month_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextMonth_Description", resourceManager.GetString("SpecialFilterOperand_NextMonth_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextMonth_DisplayContent", resourceManager.GetString("SpecialFilterOperand_NextMonth_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextQuarter_Description", resourceManager.GetString("SpecialFilterOperand_NextQuarter_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextQuarter_DisplayContent", resourceManager.GetString("SpecialFilterOperand_NextQuarter_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextWeek_Description", resourceManager.GetString("SpecialFilterOperand_NextWeek_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextWeek_DisplayContent", resourceManager.GetString("SpecialFilterOperand_NextWeek_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextYear_Description", resourceManager.GetString("SpecialFilterOperand_NextYear_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NextYear_DisplayContent", resourceManager.GetString("SpecialFilterOperand_NextYear_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NonBlanks_Description", resourceManager.GetString("SpecialFilterOperand_NonBlanks_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_NonBlanks_DisplayContent", resourceManager.GetString("SpecialFilterOperand_NonBlanks_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Quarter_Description", resourceManager.GetString("SpecialFilterOperand_Quarter_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Quarter_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Quarter_DisplayContent", currentCulture));
            // Example: with the provider culture fr-FR,
            // SpecialFilterOperand_ThisMonth_DisplayContent is fetched with fr-FR and stored under
            // the same name. The text comes from the resource file only; nothing here builds it
            // from the CultureInfo's own month or calendar data.
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisMonth_Description", resourceManager.GetString("SpecialFilterOperand_ThisMonth_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisMonth_DisplayContent", resourceManager.GetString("SpecialFilterOperand_ThisMonth_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisQuarter_Description", resourceManager.GetString("SpecialFilterOperand_ThisQuarter_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisQuarter_DisplayContent", resourceManager.GetString("SpecialFilterOperand_ThisQuarter_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisWeek_Description", resourceManager.GetString("SpecialFilterOperand_ThisWeek_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisWeek_DisplayContent", resourceManager.GetString("SpecialFilterOperand_ThisWeek_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisYear_Description", resourceManager.GetString("SpecialFilterOperand_ThisYear_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_ThisYear_DisplayContent", resourceManager.GetString("SpecialFilterOperand_ThisYear_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Today_Description", resourceManager.GetString("SpecialFilterOperand_Today_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Today_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Today_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Tomorrow_Description", resourceManager.GetString("SpecialFilterOperand_Tomorrow_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Tomorrow_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Tomorrow_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Top_Description", resourceManager.GetString("SpecialFilterOperand_Top_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Top_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Top_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_TopPercentile_Description", resourceManager.GetString("SpecialFilterOperand_TopPercentile_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_TopPercentile_DisplayContent", resourceManager.GetString("SpecialFilterOperand_TopPercentile_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_YearToDate_Description", resourceManager.GetString("SpecialFilterOperand_YearToDate_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_YearToDate_DisplayContent", resourceManager.GetString("SpecialFilterOperand_YearToDate_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Yesterday_Description", resourceManager.GetString("SpecialFilterOperand_Yesterday_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_Yesterday_DisplayContent", resourceManager.GetString("SpecialFilterOperand_Yesterday_DisplayContent", currentCulture));
            // These three names do not follow the ComparisonCondition, ComparisonOperator, Filter
            // or SpecialFilterOperand patterns. They are handled identically, though: one lookup
            // under the current culture and one assignment under the same name.
            Customizer.SetCustomizedString("UltraComponentDesignerVerbAbout", resourceManager.GetString("UltraComponentDesignerVerbAbout", currentCulture));
            Customizer.SetCustomizedString("UltraPropertyPageDialogButtonCancel", resourceManager.GetString("UltraPropertyPageDialogButtonCancel", currentCulture));
            Customizer.SetCustomizedString("UltraPropertyPageDialogButtonOk", resourceManager.GetString("UltraPropertyPageDialogButtonOk", currentCulture));
            // The window-button tooltip names that follow are set on the shared Customizer. The
            // DockManager has its own tooltip names, which are set later in a separate Customizer,
            // so a translation supplied for one does not apply to the other.
            Customizer.SetCustomizedString("MaximizeButtonToolTip", resourceManager.GetString("MaximizeButtonToolTip", currentCulture));
            Customizer.SetCustomizedString("MinimizeButtonToolTip", resourceManager.GetString("MinimizeButtonToolTip", currentCulture));
            Customizer.SetCustomizedString("RestoreDownButtonToolTip", resourceManager.GetString("RestoreDownButtonToolTip", currentCulture));
            Customizer.SetCustomizedString("RestoreUpButtonToolTip", resourceManager.GetString("RestoreUpButtonToolTip", currentCulture));
            // The DateRange operands run in Description and DisplayContent pairs for six units:
            // Day, Hour, Minute, Month, Second and Year. The DataPresenter's
            // RecordFilterTreeSearchScope_* names cover the same units plus All, but they are
            // distinct names in a distinct Customizer and resource manager. A translation must be
            // supplied under each key separately.
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Day_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Day_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Day_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Day_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Hour_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Hour_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Hour_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Hour_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Minute_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Minute_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Minute_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Minute_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Month_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Month_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Month_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Month_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Second_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Second_Description", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Second_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Second_DisplayContent", currentCulture));
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Year_Description", resourceManager.GetString("SpecialFilterOperand_DateRange_Year_Description", currentCulture));
            // This is the last shared-assembly assignment. Control now returns to the handler,
            // which fetches the DataPresenter resource manager next, so a failure anywhere in this
            // method stops all four later groups for this push.
            Customizer.SetCustomizedString("SpecialFilterOperand_DateRange_Year_DisplayContent", resourceManager.GetString("SpecialFilterOperand_DateRange_Year_DisplayContent", currentCulture));
        }

        /// <summary>
        /// Uses the same copy pattern as ChangeControlsResources, applied to the DataPresenter
        /// resource manager. The Customizer class is written with its full namespace on every line
        /// because the alias at the top of the file already stands for the shared one. Each of
        /// these Infragistics assemblies exposes its own Customizer class, and each call here
        /// targets exactly one of them.
        /// </summary>
        private void ChangeDataPresenterResources(CultureInfo currentCulture, IResourceManager resourceManager)
        {
            // The Card_* names cover the add-new and filter record titles. The CardHeaderPresenter
            // tooltips below come in collapse/uncollapse pairs, one pair for the card and one for
            // empty cells, and each of the four names is looked up separately.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Card_AddNewRecordTitle", resourceManager.GetString("Card_AddNewRecordTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Card_FilterRecordTitle", resourceManager.GetString("Card_FilterRecordTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CardHeaderPresenter_CollapseCardToolTip", resourceManager.GetString("CardHeaderPresenter_CollapseCardToolTip", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CardHeaderPresenter_CollapseEmptyCellsToolTip", resourceManager.GetString("CardHeaderPresenter_CollapseEmptyCellsToolTip", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CardHeaderPresenter_UnCollapseCardToolTip", resourceManager.GetString("CardHeaderPresenter_UnCollapseCardToolTip", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CardHeaderPresenter_UnCollapseEmptyCellsToolTip", resourceManager.GetString("CardHeaderPresenter_UnCollapseEmptyCellsToolTip", currentCulture));
            // The ClipboardError_* names start here. Four operation titles (ClearContents, Copy,
            // Cut, Paste) are interleaved alphabetically with the message texts. A missing
            // translation for one of them does not affect the others, since every name is fetched
            // on its own.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ClearContentsTitle", resourceManager.GetString("ClipboardError_ClearContentsTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ConversionErrorMessage", resourceManager.GetString("ClipboardError_ConversionErrorMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_CopyTitle", resourceManager.GetString("ClipboardError_CopyTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_CutTitle", resourceManager.GetString("ClipboardError_CutTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ExceptionMessageCanContinue", resourceManager.GetString("ClipboardError_ExceptionMessageCanContinue", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ExceptionMessageCannotContinue", resourceManager.GetString("ClipboardError_ExceptionMessageCannotContinue", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_InsertRecordErrorMessage", resourceManager.GetString("ClipboardError_InsertRecordErrorMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_MixedSelectionMessage", resourceManager.GetString("ClipboardError_MixedSelectionMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_NonRectangularSelectionMessage", resourceManager.GetString("ClipboardError_NonRectangularSelectionMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_NotEnoughColumnsMessage", resourceManager.GetString("ClipboardError_NotEnoughColumnsMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_NotEnoughRowsMessage", resourceManager.GetString("ClipboardError_NotEnoughRowsMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_PasteTitle", resourceManager.GetString("ClipboardError_PasteTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ReadOnlyCellMessage", resourceManager.GetString("ClipboardError_ReadOnlyCellMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_SetCellValueErrorMessage", resourceManager.GetString("ClipboardError_SetCellValueErrorMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_UpdateRecordErrorMessage", resourceManager.GetString("ClipboardError_UpdateRecordErrorMessage", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ClipboardError_ValidationErrorMessage", resourceManager.GetString("ClipboardError_ValidationErrorMessage", currentCulture));
            // The CustomFilterSelectionControl_* names mostly end in Property or Label. The suffix
            // is part of both the Infragistics name and the resource key, so it must be kept
            // exactly when the entry is added to a resource file.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_AddConditionLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_AddConditionLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_AndGroupLegendDescriptionProperty", resourceManager.GetString("CustomFilterSelectionControl_AndGroupLegendDescriptionProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_CancelButtonLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_CancelButtonLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_CancelMessageTextProperty", resourceManager.GetString("CustomFilterSelectionControl_CancelMessageTextProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_CancelMessageTitleProperty", resourceManager.GetString("CustomFilterSelectionControl_CancelMessageTitleProperty", currentCulture));
            // The two ChangeGroupLogicalOperatorTo_* names differ only in the And/Or suffix, and
            // each needs its own translated entry.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ChangeGroupLogicalOperatorTo_And", resourceManager.GetString("CustomFilterSelectionControl_ChangeGroupLogicalOperatorTo_And", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ChangeGroupLogicalOperatorTo_Or", resourceManager.GetString("CustomFilterSelectionControl_ChangeGroupLogicalOperatorTo_Or", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ConditionError_Empty", resourceManager.GetString("CustomFilterSelectionControl_ConditionError_Empty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ConditionErrorMessageTextProperty", resourceManager.GetString("CustomFilterSelectionControl_ConditionErrorMessageTextProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ConditionErrorMessageTitleProperty", resourceManager.GetString("CustomFilterSelectionControl_ConditionErrorMessageTitleProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_FieldDescriptionProperty", resourceManager.GetString("CustomFilterSelectionControl_FieldDescriptionProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_GroupSelectedConditionsAsAndGroupLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_GroupSelectedConditionsAsAndGroupLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_GroupSelectedConditionsAsOrGroupLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_GroupSelectedConditionsAsOrGroupLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_GroupSelectedLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_GroupSelectedLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_OkButtonLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_OkButtonLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_OperandFieldLabel", resourceManager.GetString("CustomFilterSelectionControl_OperandFieldLabel", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_OperatorFieldLabel", resourceManager.GetString("CustomFilterSelectionControl_OperatorFieldLabel", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_OrGroupLegendDescriptionProperty", resourceManager.GetString("CustomFilterSelectionControl_OrGroupLegendDescriptionProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_RemoveSelectedConditionsLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_RemoveSelectedConditionsLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_TitleDescriptionProperty", resourceManager.GetString("CustomFilterSelectionControl_TitleDescriptionProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_ToggleOperatorOfSelectedConditionsLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_ToggleOperatorOfSelectedConditionsLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_UngroupSelectedConditionsLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_UngroupSelectedConditionsLabelProperty", currentCulture));
            // Names in the DataError_ form and the DataError form without the underscore both
            // appear below. Both forms are passed through unchanged, and the resource keys mirror
            // them exactly, so neither spelling can be changed here without also changing the
            // resource files.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataError_GetCellValue", resourceManager.GetString("DataError_GetCellValue", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataError_UpdateCellValue", resourceManager.GetString("DataError_UpdateCellValue", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataError_UpdateRecord", resourceManager.GetString("DataError_UpdateRecord", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataErrorDeleteRecordUnableToDelete", resourceManager.GetString("DataErrorDeleteRecordUnableToDelete", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataErrorMessageTitle", resourceManager.GetString("DataErrorMessageTitle", currentCulture));
            // The delete prompts have a multiple-record variant and a single-record variant. There
            // is a separate prompt name and a separate title name for each.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DeleteMultipleRecordsPrompt", resourceManager.GetString("DeleteMultipleRecordsPrompt", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DeleteRecordsMessageTitle", resourceManager.GetString("DeleteRecordsMessageTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DeleteSingleRecordMessageTitle", resourceManager.GetString("DeleteSingleRecordMessageTitle", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DeleteSingleRecordPrompt", resourceManager.GetString("DeleteSingleRecordPrompt", currentCulture));
            // The field and record fixing prompts that follow are three names each: fix to one
            // edge, fix to the other, and unfix. FixedFieldButton uses near and far edges, and
            // FixedRecordButton uses top and bottom.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FieldChooser_Title", resourceManager.GetString("FieldChooser_Title", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_FixToFarEdgePromptProperty", resourceManager.GetString("FixedFieldButton_FixToFarEdgePromptProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_FixToNearEdgePromptProperty", resourceManager.GetString("FixedFieldButton_FixToNearEdgePromptProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedFieldButton_UnfixPromptProperty", resourceManager.GetString("FixedFieldButton_UnfixPromptProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedRecordButton_FixToBottomPromptProperty", resourceManager.GetString("FixedRecordButton_FixToBottomPromptProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedRecordButton_FixToTopPromptProperty", resourceManager.GetString("FixedRecordButton_FixToTopPromptProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FixedRecordButton_UnfixPromptProperty", resourceManager.GetString("FixedRecordButton_UnfixPromptProperty", currentCulture));
            // GroupByArea_Prompt1 and GroupByArea_Prompt2 are separate strings. Both must be
            // present in the resource file for both prompts to be customized.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("GroupByArea_Prompt1", resourceManager.GetString("GroupByArea_Prompt1", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("GroupByArea_Prompt2", resourceManager.GetString("GroupByArea_Prompt2", currentCulture));
            // These names distinguish a OneChild form and a NotOneChild form. Both are supplied on
            // every push, so each culture's resource file needs both forms.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("GroupByDescription_Format_NotOneChild", resourceManager.GetString("GroupByDescription_Format_NotOneChild", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("GroupByDescription_Format_OneChild", resourceManager.GetString("GroupByDescription_Format_OneChild", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("GroupByDescription_NullValue_Literal", resourceManager.GetString("GroupByDescription_NullValue_Literal", currentCulture));
            // The Outlook_GroupByMode_Description_* names cover relative-date descriptions from
            // Older through BeyondNextMonth, plus a DayOfWeekFormatString entry and a None entry.
            // They are listed alphabetically, not in date order.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_BeyondNextMonth", resourceManager.GetString("Outlook_GroupByMode_Description_BeyondNextMonth", currentCulture));
            // The name marks this entry as a format string. It is copied like the others, without
            // being checked or applied here, so the translated value reaches the DataPresenter
            // exactly as the resource manager returns it.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_DayOfWeekFormatString", resourceManager.GetString("Outlook_GroupByMode_Description_DayOfWeekFormatString", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_EarlierThisMonth", resourceManager.GetString("Outlook_GroupByMode_Description_EarlierThisMonth", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_LastMonth", resourceManager.GetString("Outlook_GroupByMode_Description_LastMonth", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_LastWeek", resourceManager.GetString("Outlook_GroupByMode_Description_LastWeek", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_LaterThisMonth", resourceManager.GetString("Outlook_GroupByMode_Description_LaterThisMonth", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_NextMonth", resourceManager.GetString("Outlook_GroupByMode_Description_NextMonth", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_NextWeek", resourceManager.GetString("Outlook_GroupByMode_Description_NextWeek", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_None", resourceManager.GetString("Outlook_GroupByMode_Description_None", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_Older", resourceManager.GetString("Outlook_GroupByMode_Description_Older", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_ThreeWeeksAgo", resourceManager.GetString("Outlook_GroupByMode_Description_ThreeWeeksAgo", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_ThreeWeeksAway", resourceManager.GetString("Outlook_GroupByMode_Description_ThreeWeeksAway", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_Today", resourceManager.GetString("Outlook_GroupByMode_Description_Today", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_TwoWeeksAgo", resourceManager.GetString("Outlook_GroupByMode_Description_TwoWeeksAgo", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_TwoWeeksAway", resourceManager.GetString("Outlook_GroupByMode_Description_TwoWeeksAway", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Outlook_GroupByMode_Description_Yesterday", resourceManager.GetString("Outlook_GroupByMode_Description_Yesterday", currentCulture));
            // The SR_ prefix is part of both the Infragistics names and the resource keys, and it
            // is used as it stands.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SR_FilterDropDownItem_All", resourceManager.GetString("SR_FilterDropDownItem_All", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SR_FilterDropDownItem_Custom", resourceManager.GetString("SR_FilterDropDownItem_Custom", currentCulture));
            // The SummaryCalculator_* names come in _Description and _Name pairs for Average,
            // Count, Maximum, Minimum and Sum, ten entries in all.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Average_Description", resourceManager.GetString("SummaryCalculator_Average_Description", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Average_Name", resourceManager.GetString("SummaryCalculator_Average_Name", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Count_Description", resourceManager.GetString("SummaryCalculator_Count_Description", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Count_Name", resourceManager.GetString("SummaryCalculator_Count_Name", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Maximum_Description", resourceManager.GetString("SummaryCalculator_Maximum_Description", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Maximum_Name", resourceManager.GetString("SummaryCalculator_Maximum_Name", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Minimum_Description", resourceManager.GetString("SummaryCalculator_Minimum_Description", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Minimum_Name", resourceManager.GetString("SummaryCalculator_Minimum_Name", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Sum_Description", resourceManager.GetString("SummaryCalculator_Sum_Description", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummaryCalculator_Sum_Name", resourceManager.GetString("SummaryCalculator_Sum_Name", currentCulture));
            // The SummarySelectionControl names provide a text and a tooltip for the None entry as
            // two independent strings.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummarySelectionControl_None_Entry_Text", resourceManager.GetString("SummarySelectionControl_None_Entry_Text", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("SummarySelectionControl_None_Entry_Tooltip", resourceManager.GetString("SummarySelectionControl_None_Entry_Tooltip", currentCulture));
            // From here the list no longer continues the alphabetical order above it. The
            // CalculationAdapter, Export, FilterMenuCaption, RecordExportStatus, RecordFilterTree
            // and UIOperation groups follow, each alphabetical within itself. A line's position
            // has no effect; only its name matters.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CalculationAdapter_InvalidValue", resourceManager.GetString("CalculationAdapter_InvalidValue", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CalculationAdapter_NotMultiUse", resourceManager.GetString("CalculationAdapter_NotMultiUse", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("CustomFilterSelectionControl_UngroupSelectedConditionsLabelProperty", resourceManager.GetString("CustomFilterSelectionControl_UngroupSelectedConditionsLabelProperty", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("DataErrorUnableToCreateInstance", resourceManager.GetString("DataErrorUnableToCreateInstance", currentCulture));
            // For the disabled-export case there is a separate title name and a separate message
            // name, and both are copied.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("Export_CannotExportMultipleTimes", resourceManager.GetString("Export_CannotExportMultipleTimes", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ExportOperationDisabled_Message", resourceManager.GetString("ExportOperationDisabled_Message", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("ExportOperationDisabled_Title", resourceManager.GetString("ExportOperationDisabled_Title", currentCulture));
            // The two loading-indicator names, one with the underscore after FilterDropDown and
            // one without, are distinct Infragistics names, and both are set.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterDropDown_AsynchLoadingIndicator", resourceManager.GetString("FilterDropDown_AsynchLoadingIndicator", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterDropDownLoadingIndicator", resourceManager.GetString("FilterDropDownLoadingIndicator", currentCulture));
            // The FilterMenuCaption_* names start here and continue in one alphabetical list. They
            // cover the comparison captions, the month, quarter and relative-period operands, and
            // the date, number and text filter group headings.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_AboveAverage_Operand", resourceManager.GetString("FilterMenuCaption_AboveAverage_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_After", resourceManager.GetString("FilterMenuCaption_After", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_AllDates", resourceManager.GetString("FilterMenuCaption_AllDates", currentCulture));
            // The twelve month operands are spread through the list alphabetically (April, August,
            // December, ...). Example: with the provider culture set to fr-FR,
            // FilterMenuCaption_April_Operand is looked up with fr-FR in the DataPresenter
            // resource manager, and the text it returns becomes this caption. No month name is
            // taken from CultureInfo here.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_April_Operand", resourceManager.GetString("FilterMenuCaption_April_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_August_Operand", resourceManager.GetString("FilterMenuCaption_August_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Before", resourceManager.GetString("FilterMenuCaption_Before", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_BeginsWith", resourceManager.GetString("FilterMenuCaption_BeginsWith", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_BelowAverage_Operand", resourceManager.GetString("FilterMenuCaption_BelowAverage_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Between", resourceManager.GetString("FilterMenuCaption_Between", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_ClearFieldFilter", resourceManager.GetString("FilterMenuCaption_ClearFieldFilter", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Contains", resourceManager.GetString("FilterMenuCaption_Contains", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_CustomFilter", resourceManager.GetString("FilterMenuCaption_CustomFilter", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_DateFilters", resourceManager.GetString("FilterMenuCaption_DateFilters", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_December_Operand", resourceManager.GetString("FilterMenuCaption_December_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_EndsWith", resourceManager.GetString("FilterMenuCaption_EndsWith", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Equals", resourceManager.GetString("FilterMenuCaption_Equals", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_February_Operand", resourceManager.GetString("FilterMenuCaption_February_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_GreaterThan", resourceManager.GetString("FilterMenuCaption_GreaterThan", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_GreaterThanOrEqual", resourceManager.GetString("FilterMenuCaption_GreaterThanOrEqual", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_January_Operand", resourceManager.GetString("FilterMenuCaption_January_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_July_Operand", resourceManager.GetString("FilterMenuCaption_July_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_June_Operand", resourceManager.GetString("FilterMenuCaption_June_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LastMonth_Operand", resourceManager.GetString("FilterMenuCaption_LastMonth_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LastQuarter_Operand", resourceManager.GetString("FilterMenuCaption_LastQuarter_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LastWeek_Operand", resourceManager.GetString("FilterMenuCaption_LastWeek_Operand", currentCulture));
            // Example: after a push for culture A and then one for culture B, this caption holds
            // B's text, provided B's lookup succeeds. Each push assigns every listed name again,
            // so no name keeps a value from an earlier culture unless a push stops partway.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LastYear_Operand", resourceManager.GetString("FilterMenuCaption_LastYear_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LessThan", resourceManager.GetString("FilterMenuCaption_LessThan", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_LessThanOrEqual", resourceManager.GetString("FilterMenuCaption_LessThanOrEqual", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_March_Operand", resourceManager.GetString("FilterMenuCaption_March_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_May_Operand", resourceManager.GetString("FilterMenuCaption_May_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NextMonth_Operand", resourceManager.GetString("FilterMenuCaption_NextMonth_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NextQuarter_Operand", resourceManager.GetString("FilterMenuCaption_NextQuarter_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NextWeek_Operand", resourceManager.GetString("FilterMenuCaption_NextWeek_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NextYear_Operand", resourceManager.GetString("FilterMenuCaption_NextYear_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NotContains", resourceManager.GetString("FilterMenuCaption_NotContains", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NotEquals", resourceManager.GetString("FilterMenuCaption_NotEquals", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_November_Operand", resourceManager.GetString("FilterMenuCaption_November_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_NumberFilters", resourceManager.GetString("FilterMenuCaption_NumberFilters", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_October_Operand", resourceManager.GetString("FilterMenuCaption_October_Operand", currentCulture));
            // Quarter1 to Quarter4 are four literal names, not a generated sequence, so a resource
            // file must contain all four.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Quarter1_Operand", resourceManager.GetString("FilterMenuCaption_Quarter1_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Quarter2_Operand", resourceManager.GetString("FilterMenuCaption_Quarter2_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Quarter3_Operand", resourceManager.GetString("FilterMenuCaption_Quarter3_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Quarter4_Operand", resourceManager.GetString("FilterMenuCaption_Quarter4_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_September_Operand", resourceManager.GetString("FilterMenuCaption_September_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_TextFilters", resourceManager.GetString("FilterMenuCaption_TextFilters", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_ThisMonth_Operand", resourceManager.GetString("FilterMenuCaption_ThisMonth_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_ThisQuarter_Operand", resourceManager.GetString("FilterMenuCaption_ThisQuarter_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_ThisWeek_Operand", resourceManager.GetString("FilterMenuCaption_ThisWeek_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_ThisYear_Operand", resourceManager.GetString("FilterMenuCaption_ThisYear_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Today_Operand", resourceManager.GetString("FilterMenuCaption_Today_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Tomorrow_Operand", resourceManager.GetString("FilterMenuCaption_Tomorrow_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Top10", resourceManager.GetString("FilterMenuCaption_Top10", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_YearToDate_Operand", resourceManager.GetString("FilterMenuCaption_YearToDate_Operand", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("FilterMenuCaption_Yesterday_Operand", resourceManager.GetString("FilterMenuCaption_Yesterday_Operand", currentCulture));
            // The RecordExportStatus_* names are a cancel tooltip and three status messages:
            // Exporting, Initializing and Pending.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordExportStatus_CancelExportToolTip", resourceManager.GetString("RecordExportStatus_CancelExportToolTip", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordExportStatus_Message_Exporting", resourceManager.GetString("RecordExportStatus_Message_Exporting", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordExportStatus_Message_Initializing", resourceManager.GetString("RecordExportStatus_Message_Initializing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordExportStatus_Message_Pending", resourceManager.GetString("RecordExportStatus_Message_Pending", currentCulture));
            // The RecordFilterTree* names mix forms with and without an underscore after the
            // prefix, such as RecordFilterTreeItem_, RecordFilterTreeNoSearchMatches and
            // RecordFilterTreeSearchScope_. Each is passed through exactly as written.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeItem_AddToFilter", resourceManager.GetString("RecordFilterTreeItem_AddToFilter", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeItem_SelectAll", resourceManager.GetString("RecordFilterTreeItem_SelectAll", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeItem_SelectAllSearch", resourceManager.GetString("RecordFilterTreeItem_SelectAllSearch", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeNoSearchMatches", resourceManager.GetString("RecordFilterTreeNoSearchMatches", currentCulture));
            // The search scope names are All plus one for each date unit from Day to Year, seven
            // names in all.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_All", resourceManager.GetString("RecordFilterTreeSearchScope_All", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Day", resourceManager.GetString("RecordFilterTreeSearchScope_Day", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Hour", resourceManager.GetString("RecordFilterTreeSearchScope_Hour", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Minute", resourceManager.GetString("RecordFilterTreeSearchScope_Minute", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Month", resourceManager.GetString("RecordFilterTreeSearchScope_Month", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Second", resourceManager.GetString("RecordFilterTreeSearchScope_Second", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchScope_Year", resourceManager.GetString("RecordFilterTreeSearchScope_Year", currentCulture));
            // There are two search prompt names, a plain one and a Scoped one, and both need
            // entries.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchTextPrompt", resourceManager.GetString("RecordFilterTreeSearchTextPrompt", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("RecordFilterTreeSearchTextPromptScoped", resourceManager.GetString("RecordFilterTreeSearchTextPromptScoped", currentCulture));
            // The UIOperation_* names have one entry per operation, listed alphabetically from
            // ClearCellContents to Undo.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_ClearCellContents", resourceManager.GetString("UIOperation_ClearCellContents", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_DeleteRecord", resourceManager.GetString("UIOperation_DeleteRecord", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_Edit", resourceManager.GetString("UIOperation_Edit", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldAutoSizing", resourceManager.GetString("UIOperation_FieldAutoSizing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldFixing", resourceManager.GetString("UIOperation_FieldFixing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldGrouping", resourceManager.GetString("UIOperation_FieldGrouping", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldMoving", resourceManager.GetString("UIOperation_FieldMoving", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldResizing", resourceManager.GetString("UIOperation_FieldResizing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldSorting", resourceManager.GetString("UIOperation_FieldSorting", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldSummaries", resourceManager.GetString("UIOperation_FieldSummaries", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_FieldVisibility", resourceManager.GetString("UIOperation_FieldVisibility", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_Paste", resourceManager.GetString("UIOperation_Paste", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_RecordExpandCollapse", resourceManager.GetString("UIOperation_RecordExpandCollapse", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_RecordFiltering", resourceManager.GetString("UIOperation_RecordFiltering", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_RecordFixing", resourceManager.GetString("UIOperation_RecordFixing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_RecordResizing", resourceManager.GetString("UIOperation_RecordResizing", currentCulture));
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UIOperation_Undo", resourceManager.GetString("UIOperation_Undo", currentCulture));
            // This is the last DataPresenter entry. It is set only on the DataPresenter
            // Customizer, because no other method in this class copies this name.
            Infragistics.Windows.DataPresenter.Resources.Customizer.SetCustomizedString("UnknownTypeName", resourceManager.GetString("UnknownTypeName", currentCulture));
        }

        /// <summary>
        /// Copies DockManager strings from the DockManager resource manager. It is the only one of
        /// the five methods with a branch. Every name is copied straight across except
        /// DocumentPaneMenuItem, whose source key depends on the TiledMode application setting.
        /// </summary>
        private void ChangeDockManagerResources(CultureInfo currentCulture, IResourceManager resourceManager)
        {
            // The pane context-menu item names start here. CloseAllButThisPane, ClosePane and the
            // others are each looked up under the current culture and stored under the same name.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("CloseAllButThisPaneMenuItem", resourceManager.GetString("CloseAllButThisPaneMenuItem", currentCulture));
            // This is the same name as the first line of ChangeControlsResources. Here it is read
            // from the DockManager resource manager and stored in the DockManager Customizer, so
            // each of the two resource files needs its own entry.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("CloseButtonToolTip", resourceManager.GetString("CloseButtonToolTip", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("ClosePaneMenuItem", resourceManager.GetString("ClosePaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("DockablePaneMenuItem", resourceManager.GetString("DockablePaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("DocumentFilesMenuToolTip", resourceManager.GetString("DocumentFilesMenuToolTip", currentCulture));
            // ConfigurationManager.AppSettings returns null when the key is absent from the
            // configuration, which is why the next line tests for null before comparing. The value
            // is fetched on every push and is not kept in a field.
            String strTiledMode = ConfigurationManager.AppSettings["TiledMode"];
            // String.Equals performs an ordinal, case-sensitive comparison, so only the exact
            // value true selects the tiled key. Examples: TiledMode set to true reads
            // DocumentPaneMenuItemTiled. True, TRUE, 1, an empty value or a missing key all take
            // the else branch and read DocumentPaneMenuItem.
            if (strTiledMode != null && strTiledMode.Equals("true"))
            {
                // In the tiled case, the Infragistics name stays DocumentPaneMenuItem but its text
                // comes from the DocumentPaneMenuItemTiled resource key. This is the only place in
                // the class where the name being set and the key being looked up differ, so the
                // DockManager resource file needs the Tiled key when the setting is on.
                Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("DocumentPaneMenuItem", resourceManager.GetString("DocumentPaneMenuItemTiled", currentCulture));
            }
            else
            {
                // In the default case, the name and the key are the same. Exactly one of the two
                // branches runs per push, so DocumentPaneMenuItem is assigned once on every push.
                Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("DocumentPaneMenuItem", resourceManager.GetString("DocumentPaneMenuItem", currentCulture));
            }
            // The remaining DockManager names follow the usual rule: the same string serves as
            // both the Customizer name and the resource key.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("DocumentShowNavigatorToolTip", resourceManager.GetString("DocumentShowNavigatorToolTip", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("FloatingPaneMenuItem", resourceManager.GetString("FloatingPaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("HidePaneMenuItem", resourceManager.GetString("HidePaneMenuItem", currentCulture));
            // The four MoveTo*PaneMenuItem names cover new horizontal group, new vertical group,
            // next group and previous group. Each is a separate resource entry.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("MoveToNewHorizontalGroupPaneMenuItem", resourceManager.GetString("MoveToNewHorizontalGroupPaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("MoveToNewVerticalGroupPaneMenuItem", resourceManager.GetString("MoveToNewVerticalGroupPaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("MoveToNextGroupPaneMenuItem", resourceManager.GetString("MoveToNextGroupPaneMenuItem", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("MoveToPreviousGroupPaneMenuItem", resourceManager.GetString("MoveToPreviousGroupPaneMenuItem", currentCulture));
            // There are two pane navigator labels, one for active files and one for active tool
            // windows.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("PaneNavigatorActiveFilesLabel", resourceManager.GetString("PaneNavigatorActiveFilesLabel", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("PaneNavigatorActiveToolWindowsLabel", resourceManager.GetString("PaneNavigatorActiveToolWindowsLabel", currentCulture));
            // The pin-related names are a tooltip and a menu item, two separate strings.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("PinButtonToolTip", resourceManager.GetString("PinButtonToolTip", currentCulture));
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("PinPaneMenuItem", resourceManager.GetString("PinPaneMenuItem", currentCulture));
            // This is the last DockManager name. The method has no early return, so on each push
            // every assignment above is attempted unless a lookup or assignment throws first.
            Infragistics.Windows.DockManager.Resources.Customizer.SetCustomizedString("PositionMenuToolTip", resourceManager.GetString("PositionMenuToolTip", currentCulture));
        }
        /// <summary>
        /// Copies Editors strings from the Editors resource manager: 33 names in a fixed list, with
        /// no conditions or branches.
        /// </summary>
        private void ChangeEditorsResources(CultureInfo currentCulture, IResourceManager resourceManager)
        {
            // The IllegalOperationMessage* names, nine in all, come before the
            // LMSG_ValueConstraint_* block.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageAtLastCharacter", resourceManager.GetString("IllegalOperationMessageAtLastCharacter", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageCannotDelete", resourceManager.GetString("IllegalOperationMessageCannotDelete", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageCannotMoveToPrevCharacter", resourceManager.GetString("IllegalOperationMessageCannotMoveToPrevCharacter", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageGeneral", resourceManager.GetString("IllegalOperationMessageGeneral", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageNoMaskSpecified", resourceManager.GetString("IllegalOperationMessageNoMaskSpecified", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageNoNextEditSection", resourceManager.GetString("IllegalOperationMessageNoNextEditSection", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageNoPrevCharacter", resourceManager.GetString("IllegalOperationMessageNoPrevCharacter", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageNoPrevEditableCharacter", resourceManager.GetString("IllegalOperationMessageNoPrevEditableCharacter", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("IllegalOperationMessageNoPrevEditSection", resourceManager.GetString("IllegalOperationMessageNoPrevEditSection", currentCulture));
            // The LMSG_ValueConstraint_* names cover conversion, enumeration, fixed value, invalid
            // value, inclusive and exclusive bounds, minimum and maximum length, nullable, out of
            // range and regex pattern. The ValidationRule member of this family is set separately
            // at the end of the method; position in the list does not matter.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_CannotConvert", resourceManager.GetString("LMSG_ValueConstraint_CannotConvert", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_Enumeration", resourceManager.GetString("LMSG_ValueConstraint_Enumeration", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_FixedValue", resourceManager.GetString("LMSG_ValueConstraint_FixedValue", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_InvalidValue", resourceManager.GetString("LMSG_ValueConstraint_InvalidValue", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MaxExclusive", resourceManager.GetString("LMSG_ValueConstraint_MaxExclusive", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MaxInclusive", resourceManager.GetString("LMSG_ValueConstraint_MaxInclusive", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MaxLength", resourceManager.GetString("LMSG_ValueConstraint_MaxLength", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MinExclusive", resourceManager.GetString("LMSG_ValueConstraint_MinExclusive", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MinInclusive", resourceManager.GetString("LMSG_ValueConstraint_MinInclusive", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_MinLength", resourceManager.GetString("LMSG_ValueConstraint_MinLength", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_Nullable", resourceManager.GetString("LMSG_ValueConstraint_Nullable", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_OutOfRange", resourceManager.GetString("LMSG_ValueConstraint_OutOfRange", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_RegexPattern", resourceManager.GetString("LMSG_ValueConstraint_RegexPattern", currentCulture));
            // The three MaskValidationError* names cover input that does not match the mask, an
            // invalid date and an invalid day of month.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("MaskValidationErrorInputDoesNotMatchMask", resourceManager.GetString("MaskValidationErrorInputDoesNotMatchMask", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("MaskValidationErrorInvalidDate", resourceManager.GetString("MaskValidationErrorInvalidDate", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("MaskValidationErrorInvalidDayOfMonth", resourceManager.GetString("MaskValidationErrorInvalidDayOfMonth", currentCulture));
            // This is the only name in this method containing Caption; it is copied the same way
            // as the message names around it.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("TodayButtonCaption", resourceManager.GetString("TodayButtonCaption", currentCulture));
            // The LMSG_Entered* names come in Empty and Invalid pairs for date, number and value,
            // six names in all.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredDateEmpty", resourceManager.GetString("LMSG_EnteredDateEmpty", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredDateInvalid", resourceManager.GetString("LMSG_EnteredDateInvalid", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredNumberEmpty", resourceManager.GetString("LMSG_EnteredNumberEmpty", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredNumberInvalid", resourceManager.GetString("LMSG_EnteredNumberInvalid", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredValueEmpty", resourceManager.GetString("LMSG_EnteredValueEmpty", currentCulture));
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_EnteredValueInvalid", resourceManager.GetString("LMSG_EnteredValueInvalid", currentCulture));
            // This name belongs to the LMSG_ValueConstraint_* block above but is listed last. The
            // order has no effect, because each assignment stands on its own.
            Infragistics.Windows.Editors.Resources.Customizer.SetCustomizedString("LMSG_ValueConstraint_ValidationRule", resourceManager.GetString("LMSG_ValueConstraint_ValidationRule", currentCulture));
        }
        /// <summary>
        /// Copies Ribbon strings from the Ribbon resource manager: four Qat_QuickCustomizeMenu_*
        /// names and six ToolContextMenu_* names. Qat is used as it stands in both the names and
        /// the keys.
        /// </summary>
        private void ChangeRibbonResources(CultureInfo currentCulture, IResourceManager resourceManager)
        {
            // The Qat_QuickCustomizeMenu_* names are MinimizeRibbon, ShowAboveRibbon,
            // ShowBelowRibbon and Title.
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("Qat_QuickCustomizeMenu_MinimizeRibbon", resourceManager.GetString("Qat_QuickCustomizeMenu_MinimizeRibbon", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("Qat_QuickCustomizeMenu_ShowAboveRibbon", resourceManager.GetString("Qat_QuickCustomizeMenu_ShowAboveRibbon", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("Qat_QuickCustomizeMenu_ShowBelowRibbon", resourceManager.GetString("Qat_QuickCustomizeMenu_ShowBelowRibbon", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("Qat_QuickCustomizeMenu_Title", resourceManager.GetString("Qat_QuickCustomizeMenu_Title", currentCulture));
            // The ToolContextMenu_* names repeat the MinimizeRibbon and above/below wording of the
            // names just set. They are distinct names, though, so each needs its own resource
            // entry.
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_AddGalleryToQat", resourceManager.GetString("ToolContextMenu_AddGalleryToQat", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_AddToQat", resourceManager.GetString("ToolContextMenu_AddToQat", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_MinimizeRibbon", resourceManager.GetString("ToolContextMenu_MinimizeRibbon", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_RemoveFromQat", resourceManager.GetString("ToolContextMenu_RemoveFromQat", currentCulture));
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_ShowQatAboveRibbon", resourceManager.GetString("ToolContextMenu_ShowQatAboveRibbon", currentCulture));
            // This is the final assignment of a push. When it returns, the handler returns; on the
            // first push, Initialize then sets its flag.
            Infragistics.Windows.Ribbon.Resources.Customizer.SetCustomizedString("ToolContextMenu_ShowQatBelowRibbon", resourceManager.GetString("ToolContextMenu_ShowQatBelowRibbon", currentCulture));
        }
    }
}
