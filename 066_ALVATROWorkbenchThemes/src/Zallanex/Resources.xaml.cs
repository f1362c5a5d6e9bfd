/*
 * Loads the Zallanex theme dictionary from its XAML and then adds many extra keys that point at
 * resources the XAML already defines, so lookups by older key names get the theme's current
 * styles, brushes, sizes and fonts. A static hook, set up once for the class, forwards every
 * culture change from the localization service to the localization manager. The instance
 * constructor must load the XAML before registering the aliases, because each alias reads an entry
 * that only exists once the markup is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ZallanexElectric.BrandIdentity.Common.Localization;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.Localization;

namespace ALVATRO.Workbench.Themes.Zallanex
{
    public partial class Resources : ResourceDictionary
    {
        /// <summary>
        /// Static constructor.
        /// </summary>
        static Resources()
        {
            // Runs once, before the first instance is created, so the handler is attached a single
            // time no matter how many dictionaries are built. Being static, it stays attached for
            // the life of the application.
            ServiceProvider.GetService<ILocalizationProvider>().CultureChanged += OnCultureChanged;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Resources()
        {
            // Fills the dictionary from the XAML; every lookup in RegisterLegacy depends on these
            // entries.
            this.InitializeComponent();
            // Must follow InitializeComponent. ResourceDictionary.Add throws if a key already
            // exists, so no alias name may also be declared in the XAML or added twice here.
            this.RegisterLegacy();
        }

        /// <summary>
        /// Called when system culture is changed.
        /// </summary>
        /// <param name="sender">Since this method has to satisfy specific types to register it, this parameter
        /// Is unused.</param>
        /// <param name="e">Unused.</param>
        static void OnCultureChanged(object sender, EventArgs e)
        {
            // Sender and arguments are ignored; the handler only passes the notification on.
            LocalizationManager.Instance.NotifyCultureChange();
        }

        /// <summary>
        /// Registers legacy resource in order to properly display application specific ux parts.
        /// </summary>
        private void RegisterLegacy()
        {
            // Each alias stores the object returned by the indexer, so the old key and the theme
            // key give back the same instance. Several old names, such as the text and web link
            // buttons, all share one link button style.
            this.Add("TextButton", this["LinkButton"]);
            this.Add("SEControl_SpecialButton", this["SpecialButton-1"]);
            this.Add("WebLinkButtonDarkBackground", this["LinkButton"]);
            this.Add("TextButtonDarkBackground", this["LinkButton"]);
            this.Add("WebLinkButton", this["LinkButton"]);
            this.Add("SEControl_OnlyIconButton", this["IconButton"]);
            this.Add("SEControl_IconButton", this["IconButton"]);
            // The URI-style header levels map in order: level 1 to 4 go to Heading1 to Heading4,
            // and level 5 goes to the footnote style.
            this.Add("http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel1", this["Heading1TextBlock"]);
            this.Add("http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel4", this["Heading4TextBlock"]);
            this.Add("http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel3", this["Heading3TextBlock"]);
            this.Add("http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel2", this["Heading2TextBlock"]);
            this.Add("http://zallanex-electric.com/2011/skins/TextBlock/HeaderLevel5", this["FootnoteTextBlock"]);
            // Left, right and middle bar radio buttons all get the same toggle-group style, chosen
            // only by icon versus text. The left or right position is therefore not styled
            // differently.
            this.Add("SEControl_IconBarLeftRadioButton", this["ToggleGroupItemIconButtonStyle"]);
            this.Add("SEControl_TextBarLeftRadioButton", this["ToggleGroupItemButtonStyle"]);
            this.Add("SEControl_IconBarRightRadioButton", this["ToggleGroupItemIconButtonStyle"]);
            this.Add("SEControl_TextBarRadioButton", this["ToggleGroupItemButtonStyle"]);
            this.Add("SEControl_TextBarRightRadioButton", this["ToggleGroupItemButtonStyle"]);
            this.Add("SEControl_IconBarRadioButton", this["ToggleGroupItemIconButtonStyle"]);
            // Indexing by a control type reads the implicit style, meaning one whose TargetType
            // serves as its key. Both CheckBox aliases return that style.
            this.Add("SEControl_TextCheckBox", this[typeof(CheckBox)]);
            this.Add("http://zallanex-electric.com/2011/skins/CheckBox/Default", this[typeof(CheckBox)]);
            this.Add("http://zallanex-electric.com/2011/skins/TextBox/DefaultSingleLine", this[typeof(TextBox)]);
            this.Add("SEControl_DisplayToggleButton", this[typeof(ToggleButton)]);
            this.Add("SEControl_IconToggleButton", this["ToggleGroupItemIconButtonStyle"]);
            // Every combo box toggle name, including the editable one and the ComboEditor
            // drop-down button, uses the single ComboBoxToggleStyle.
            this.Add("ComboBoxToggleButton", this["ComboBoxToggleStyle"]);
            this.Add("SEComboBoxToggleButton", this["ComboBoxToggleStyle"]);
            this.Add("SEComboBoxEditableToggleButton", this["ComboBoxToggleStyle"]);
            // All six expander header directions share ExpanderToggleStyle, so header styling does
            // not depend on direction.
            this.Add("LineExpanderLeftHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("LineExpanderRightHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("ExpanderLeftHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("ExpanderDownHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("ExpanderRightHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("ExpanderUpHeaderStyle", this["ExpanderToggleStyle"]);
            this.Add("SETreeviewExpanderToggleButton", this["TreeViewToggleButton"]);
            this.Add("ComboEditor_DropDownButtonStyle", this["ComboBoxToggleStyle"]);
            this.Add("http://zallanex-electric.com/2011/skins/ComboBox/Default", this[typeof(ComboBox)]);
            this.Add("ComboEditor_NonEditableComboBoxTemplate", this["NormalComboBox"]);
            this.Add("ComboEditor_EditableComboBoxTemplate", this["EditableComboBox"]);
            this.Add("http://zallanex-electric.com/2011/skins/ListBox/Default", this[typeof(ListBox)]);
            this.Add("SEListView", this[typeof(ListView)]);
            // The tab header scroll viewer is served by the horizontal scroller that has scroll
            // buttons.
            this.Add("SEControl_TabHeaderPanelScrollViewer", this["HorizontalScrollWithScrollButtons"]);
            // These plain keys make any lookup of "Horizontal" or "Vertical" in this dictionary
            // return a scroll bar style.
            this.Add("Horizontal", this["HorizontalScrollBar"]);
            this.Add("Vertical", this["VerticalScrollBar"]);
            this.Add("ListViewScrollViewerStyle", this["ListViewScrollViewerStyle"]);
            this.Add("http://zallanex-electric.com/2011/skins/TreeViewItem/Default", this[typeof(TreeViewItem)]);
            this.Add("http://zallanex-electric.com/2011/skins/TreeView/Default", this[typeof(TreeView)]);
            this.Add("SETreeViewItemStyle", this[typeof(TreeViewItem)]);
            // The menu button and navigation entries both use the icon menu item style.
            this.Add("SEWorkbench_MenuButton", this["IconMenuItem"]);
            this.Add("SEWorkbench_Navigation", this["IconMenuItem"]);

            //Other from grid splitter library
            this.Add("GridSplitterPreviewStyle", this["GridSplitter-PreviewStyle"]);

            //SEColor
            this.Add("SEColor_GradSmall_2MouseOver", this["MouseOverBrush"]);
            // Colour aliases collapse onto a smaller palette. For example, both gradient
            // mouse-over keys and GradLarge_1Base return MouseOverBrush.
            this.Add("SEColor_HighlightStroke", this["LightHighlight"]);
            this.Add("SEColor_WindowAndBoxBorderBrush", this["ControlBorder"]);
            this.Add("SEColor_DarkGray", this["DarkGray"]);
            this.Add("SEColor_LightGray", this["LightGray"]);
            this.Add("SEColor_HoneysuckleOrange", this["Accent-6"]);
            this.Add("SEColor_RedErrorText", this["Status-Error"]);
            this.Add("SEColor_SunflowerYellow", this["Accent-7"]);
            this.Add("SEColor_GradLarge_2MouseOver", this["MouseOverBrush"]);
            this.Add("SEColor_FuchsiaRed", this["Accent-5"]);
            this.Add("SEColor_GradLarge_1Base", this["MouseOverBrush"]);
            this.Add("SEColor_GradOutlineButton", this["ControlBorder"]);
            // Black text, the blur background and the pressed grid column header all map to
            // Primary-3. The same value is also used for ControlTextBrush and the checked CheckBox
            // background.
            this.Add("SEColor_TextBlack", this["Primary-3"]);
            this.Add("SEColor_BlurBackground", this["Primary-3"]);
            this.Add("SEColor_SpecificGridHeaderSeparatorLineDark", this["LightGray"]);
            this.Add("SEColor_SpecificGridRowLockedForeground", this["MediumGray"]);
            this.Add("SEColor_GradHollow", this["InnerShadowBrush"]);
            this.Add("SEColor_GradDarkPannel", this["DarkHighlight"]);
            this.Add("SEColor_SkyBlue", this["Accent-4"]);
            this.Add("SEColor_RedErrorIcon", this["Status-Error"]);
            this.Add("SEColor_Red", this["Accent-18"]);
            this.Add("SEColor_GradLarge_4Select", this["DarkHighlight"]);
            this.Add("SEColor_SpecificGridColumnHeaderPressed", this["Primary-3"]);
            this.Add("SEColor_SpruceGreen", this["Primary-1"]);
            this.Add("SEColor_LadyFernGreen", this["Accent-2"]);
            this.Add("SEColor_GradTooltipBackground", this["TooltipBackground"]);
            // These non-prefixed names share the palette used by the SEColor aliases above.
            this.Add("ControlTextBrush", this["Primary-3"]);
            this.Add("SEColor_VeryLightGray", this["UltraLightGray1"]);
            this.Add("TextBoxActiveBackgroundBrush", this["Primary-2"]);
            this.Add("ButtonHooverBorderBrush", this["MouseOverBrush"]);
            this.Add("CheckBoxActiveCheckedBackgroundBrush", this["Primary-3"]);

            //SEValue
            this.Add("SEValue_DialogBoxBorderThickness", this["ControlBorderThickness"]);

            //SEText
            this.Add("SETextSize_1", this["Footnote1"]);
            // Sizes rise with the number. SETextSize_1 maps to Footnote1, then 2 to 5 map to
            // Heading4 up to Heading1, and SETextSizeMini is the same as size 1.
            this.Add("SETextSize_2", this["Heading4"]);
            this.Add("SETextSize_3", this["Heading3"]);
            this.Add("SETextSize_4", this["Heading2"]);
            this.Add("SETextSize_5", this["Heading1"]);
            this.Add("SETextSizeMini", this["Footnote1"]);

            // The title and body fonts map to the theme's two typefaces.
            this.Add("SETextTitleFont", this["TitleTypeface"]);
            this.Add("SETextFont", this["ContentTypeface"]);

            //SEValue
            this.Add("SEValue_PopUpDropShadowEffect", this["WindowEffect"]);
            // Popup and window shadows share WindowEffect, and the window border uses the same
            // thickness as the dialog box border.
            this.Add("SEValue_WindowDropShadowEffect", this["WindowEffect"]);
            this.Add("SEValue_WindowBorderThickness", this["ControlBorderThickness"]);
        }
    }
}
