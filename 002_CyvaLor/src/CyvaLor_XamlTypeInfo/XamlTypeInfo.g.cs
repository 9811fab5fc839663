#pragma warning disable 1591

namespace CyvaLor.CyvaLor_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public sealed class XamlMetaDataProvider : global::Windows.UI.Xaml.Markup.IXamlMetadataProvider
    {
        private global::CyvaLor.CyvaLor_XamlTypeInfo.XamlTypeInfoProvider _provider = null;

        private global::CyvaLor.CyvaLor_XamlTypeInfo.XamlTypeInfoProvider Provider
        {
            get
            {
                if (_provider == null)
                {
                    _provider = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlTypeInfoProvider();
                }
                return _provider;
            }
        }

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlType(global::System.Type type)
        {
            return Provider.GetXamlTypeByType(type);
        }

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlType(string fullName)
        {
            return Provider.GetXamlTypeByName(fullName);
        }

        public global::Windows.UI.Xaml.Markup.XmlnsDefinition[] GetXmlnsDefinitions()
        {
            return new global::Windows.UI.Xaml.Markup.XmlnsDefinition[0];
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal partial class XamlTypeInfoProvider
    {
        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByType(global::System.Type type)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByType.TryGetValue(type, out xamlType))
            {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByType(type);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }

        public global::Windows.UI.Xaml.Markup.IXamlType GetXamlTypeByName(string typeName)
        {
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            global::Windows.UI.Xaml.Markup.IXamlType xamlType;
            if (_xamlTypeCacheByName.TryGetValue(typeName, out xamlType))
            {
                return xamlType;
            }
            int typeIndex = LookupTypeIndexByName(typeName);
            if(typeIndex != -1)
            {
                xamlType = CreateXamlType(typeIndex);
            }
            if (xamlType != null)
            {
                _xamlTypeCacheByName.Add(xamlType.FullName, xamlType);
                _xamlTypeCacheByType.Add(xamlType.UnderlyingType, xamlType);
            }
            return xamlType;
        }

        global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>
                _xamlTypeCacheByName = new global::System.Collections.Generic.Dictionary<string, global::Windows.UI.Xaml.Markup.IXamlType>();

        global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType>
                _xamlTypeCacheByType = new global::System.Collections.Generic.Dictionary<global::System.Type, global::Windows.UI.Xaml.Markup.IXamlType>();

        string[] _typeNameTable = null;
        global::System.Type[] _typeTable = null;

        private void InitTypeTables()
        {
            _typeNameTable = new string[92];
            _typeNameTable[0] = "CyvaLor.Controls.Converters.StringCaseConverter";
            _typeNameTable[1] = "Object";
            _typeNameTable[2] = "Boolean";
            _typeNameTable[3] = "CyvaLor.Controls.Converters.BoolToOpacityConverter";
            _typeNameTable[4] = "CyvaLor.Controls.Converters.FirstItemInListConverter";
            _typeNameTable[5] = "CyvaLor.Controls.Converters.ExamplesPageItemCountConverter";
            _typeNameTable[6] = "CyvaLor.Controls.BreadcrumbControl";
            _typeNameTable[7] = "Windows.UI.Xaml.Controls.UserControl";
            _typeNameTable[8] = "Double";
            _typeNameTable[9] = "CyvaLor.Controls.Converters.BoolToVisibilityConverter";
            _typeNameTable[10] = "CyvaLor.Controls.Converters.BoolToMoreLessConverter";
            _typeNameTable[11] = "CyvaLor.Controls.ExpandingCollection";
            _typeNameTable[12] = "Windows.UI.Xaml.DataTemplate";
            _typeNameTable[13] = "System.Windows.Input.ICommand";
            _typeNameTable[14] = "CyvaLor.Controls.Layout.MorePanelItemsControl";
            _typeNameTable[15] = "Windows.UI.Xaml.Controls.ItemsControl";
            _typeNameTable[16] = "CyvaLor.Controls.Layout.MorePanel";
            _typeNameTable[17] = "Windows.UI.Xaml.Controls.Panel";
            _typeNameTable[18] = "Windows.UI.Xaml.DependencyObject";
            _typeNameTable[19] = "CyvaLor.Controls.MorePanelControl";
            _typeNameTable[20] = "String";
            _typeNameTable[21] = "System.Collections.IEnumerable";
            _typeNameTable[22] = "Windows.UI.Xaml.Controls.DataTemplateSelector";
            _typeNameTable[23] = "CyvaLor.Controls.RecalculatingControl";
            _typeNameTable[24] = "CyvaLor.Controls.TextHyperlink";
            _typeNameTable[25] = "CyvaLor.Controls.Converters.FirstItemCollapsedConverter";
            _typeNameTable[26] = "CyvaLor.Controls.Converters.WindowsAppStyleConverter";
            _typeNameTable[27] = "Windows.UI.Xaml.Style";
            _typeNameTable[28] = "CyvaLor.Controls.Selectors.FormulaTemplateSelector";
            _typeNameTable[29] = "CyvaLor.Controls.Converters.CollectionCountToVisibilityConverter";
            _typeNameTable[30] = "CyvaLor.Controls.Converters.NullToVisibilityConverter";
            _typeNameTable[31] = "CyvaLor.Controls.View.Assumptions.TemplatedAssumptionView";
            _typeNameTable[32] = "CyvaLor.Controls.View.Assumptions.FormulaVariableAssumptionView";
            _typeNameTable[33] = "CyvaLor.Controls.View.Assumptions.FormulaTemplatedAssumptionView";
            _typeNameTable[34] = "CyvaLor.Controls.View.ImageView";
            _typeNameTable[35] = "CyvaLor.Controls.View.Assumptions.FormulaAssumptionView";
            _typeNameTable[36] = "CyvaLor.Controls.Selectors.TemplatedAssumptionSelector";
            _typeNameTable[37] = "CyvaLor.Controls.Converters.RemoveFirstItemConverter";
            _typeNameTable[38] = "CyvaLor.Controls.Converters.StringTrimConverter";
            _typeNameTable[39] = "CyvaLor.Controls.Converters.WindowsAppImageSourceConverter";
            _typeNameTable[40] = "Windows.UI.Xaml.Media.ImageSource";
            _typeNameTable[41] = "CyvaLor.Controls.Selectors.AssumptionValueListTemplateSelector";
            _typeNameTable[42] = "CyvaLor.Controls.Selectors.SectionHeaderTemplateSelector";
            _typeNameTable[43] = "CyvaLor.Controls.Selectors.ExampleNodeSelector";
            _typeNameTable[44] = "CyvaLor.Controls.Converters.ToLowerCaseConverter";
            _typeNameTable[45] = "CyvaLor.Controls.View.Examples.RootSectionLinkPhoneView";
            _typeNameTable[46] = "CyvaLor.Controls.View.Examples.ExamplePagePhoneView";
            _typeNameTable[47] = "CyvaLor.Controls.SnappingUserControl";
            _typeNameTable[48] = "CyvaLor.Controls.Layout.ColumnPanel";
            _typeNameTable[49] = "Windows.UI.Xaml.Thickness";
            _typeNameTable[50] = "Int32";
            _typeNameTable[51] = "System.Collections.Generic.Dictionary`2<Windows.UI.Xaml.UIElement, Windows.Foundation.Rect>";
            _typeNameTable[52] = "Windows.UI.Xaml.UIElement";
            _typeNameTable[53] = "Windows.Foundation.Rect";
            _typeNameTable[54] = "Windows.UI.Xaml.Media.Animation.Storyboard";
            _typeNameTable[55] = "CyvaLor.Controls.View.Examples.RootSectionLinkView";
            _typeNameTable[56] = "CyvaLor.Controls.View.Examples.ExamplePageView";
            _typeNameTable[57] = "CyvaLor.Controls.View.Examples.SectionPhoneView";
            _typeNameTable[58] = "CyvaLor.Controls.View.Examples.SectionView";
            _typeNameTable[59] = "CyvaLor.Controls.View.GeneralizationView";
            _typeNameTable[60] = "CyvaLor.Controls.View.ImageMapItemsControl";
            _typeNameTable[61] = "CyvaLor.Controls.View.ImageMapView";
            _typeNameTable[62] = "CyvaLor.Controls.Converters.ImageWidthToDecodePixelWidthConverter";
            _typeNameTable[63] = "CyvaLor.Controls.Converters.StringToVisibilityConverter";
            _typeNameTable[64] = "CyvaLor.Controls.Converters.DateTimeToCopyrightStringConverter";
            _typeNameTable[65] = "CyvaLor.Controls.Selectors.WindowsAppTemplateSelector";
            _typeNameTable[66] = "CyvaLor.Controls.View.SidebarLinksView";
            _typeNameTable[67] = "CyvaLor.Controls.View.SourceView";
            _typeNameTable[68] = "CyvaLor.Controls.View.RelatedQueriesView";
            _typeNameTable[69] = "CyvaLor.Controls.View.NextStepsView";
            _typeNameTable[70] = "CyvaLor.Controls.Converters.ImageMapExistsToVisibilityConverter";
            _typeNameTable[71] = "CyvaLor.Controls.Selectors.ExtrasTemplateSelector";
            _typeNameTable[72] = "CyvaLor.Controls.Layout.WrapPanel";
            _typeNameTable[73] = "CyvaLor.Controls.View.StatesView";
            _typeNameTable[74] = "CyvaLor.Controls.View.SubPodView";
            _typeNameTable[75] = "CyvaLor.Controls.View.PodView";
            _typeNameTable[76] = "CyvaLor.Controls.Selectors.QueryInformationSelector";
            _typeNameTable[77] = "CyvaLor.Controls.View.QueryInformationView";
            _typeNameTable[78] = "CyvaLor.Controls.Converters.CollectionCountToBoolConverter";
            _typeNameTable[79] = "CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter";
            _typeNameTable[80] = "CyvaLor.Controls.Converters.RequestStateToStringConverter";
            _typeNameTable[81] = "CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector";
            _typeNameTable[82] = "CyvaLor.Controls.Selectors.QueryResultViewModelTemplateSelector";
            _typeNameTable[83] = "CyvaLor.Controls.View.WeatherBannerView";
            _typeNameTable[84] = "CyvaLor.Controls.View.SiteBannerView";
            _typeNameTable[85] = "CyvaLor.Controls.View.QueryResultView";
            _typeNameTable[86] = "Windows.UI.Xaml.Visibility";
            _typeNameTable[87] = "Windows.UI.Xaml.Media.Brush";
            _typeNameTable[88] = "Windows.UI.Xaml.Media.SolidColorBrush";
            _typeNameTable[89] = "CyvaLor.Controls.Selectors.PodStateSelector";
            _typeNameTable[90] = "CyvaLor.Controls.Selectors.WarningTemplateSelector";
            _typeNameTable[91] = "CyvaLor.Controls.View.WarningsView";

            _typeTable = new global::System.Type[92];
            _typeTable[0] = typeof(global::CyvaLor.Controls.Converters.StringCaseConverter);
            _typeTable[1] = typeof(object);
            _typeTable[2] = typeof(bool);
            _typeTable[3] = typeof(global::CyvaLor.Controls.Converters.BoolToOpacityConverter);
            _typeTable[4] = typeof(global::CyvaLor.Controls.Converters.FirstItemInListConverter);
            _typeTable[5] = typeof(global::CyvaLor.Controls.Converters.ExamplesPageItemCountConverter);
            _typeTable[6] = typeof(global::CyvaLor.Controls.BreadcrumbControl);
            _typeTable[7] = typeof(global::Windows.UI.Xaml.Controls.UserControl);
            _typeTable[8] = typeof(double);
            _typeTable[9] = typeof(global::CyvaLor.Controls.Converters.BoolToVisibilityConverter);
            _typeTable[10] = typeof(global::CyvaLor.Controls.Converters.BoolToMoreLessConverter);
            _typeTable[11] = typeof(global::CyvaLor.Controls.ExpandingCollection);
            _typeTable[12] = typeof(global::Windows.UI.Xaml.DataTemplate);
            _typeTable[13] = typeof(global::System.Windows.Input.ICommand);
            _typeTable[14] = typeof(global::CyvaLor.Controls.Layout.MorePanelItemsControl);
            _typeTable[15] = typeof(global::Windows.UI.Xaml.Controls.ItemsControl);
            _typeTable[16] = typeof(global::CyvaLor.Controls.Layout.MorePanel);
            _typeTable[17] = typeof(global::Windows.UI.Xaml.Controls.Panel);
            _typeTable[18] = typeof(global::Windows.UI.Xaml.DependencyObject);
            _typeTable[19] = typeof(global::CyvaLor.Controls.MorePanelControl);
            _typeTable[20] = typeof(string);
            _typeTable[21] = typeof(global::System.Collections.IEnumerable);
            _typeTable[22] = typeof(global::Windows.UI.Xaml.Controls.DataTemplateSelector);
            _typeTable[23] = typeof(global::CyvaLor.Controls.RecalculatingControl);
            _typeTable[24] = typeof(global::CyvaLor.Controls.TextHyperlink);
            _typeTable[25] = typeof(global::CyvaLor.Controls.Converters.FirstItemCollapsedConverter);
            _typeTable[26] = typeof(global::CyvaLor.Controls.Converters.WindowsAppStyleConverter);
            _typeTable[27] = typeof(global::Windows.UI.Xaml.Style);
            _typeTable[28] = typeof(global::CyvaLor.Controls.Selectors.FormulaTemplateSelector);
            _typeTable[29] = typeof(global::CyvaLor.Controls.Converters.CollectionCountToVisibilityConverter);
            _typeTable[30] = typeof(global::CyvaLor.Controls.Converters.NullToVisibilityConverter);
            _typeTable[31] = typeof(global::CyvaLor.Controls.View.Assumptions.TemplatedAssumptionView);
            _typeTable[32] = typeof(global::CyvaLor.Controls.View.Assumptions.FormulaVariableAssumptionView);
            _typeTable[33] = typeof(global::CyvaLor.Controls.View.Assumptions.FormulaTemplatedAssumptionView);
            _typeTable[34] = typeof(global::CyvaLor.Controls.View.ImageView);
            _typeTable[35] = typeof(global::CyvaLor.Controls.View.Assumptions.FormulaAssumptionView);
            _typeTable[36] = typeof(global::CyvaLor.Controls.Selectors.TemplatedAssumptionSelector);
            _typeTable[37] = typeof(global::CyvaLor.Controls.Converters.RemoveFirstItemConverter);
            _typeTable[38] = typeof(global::CyvaLor.Controls.Converters.StringTrimConverter);
            _typeTable[39] = typeof(global::CyvaLor.Controls.Converters.WindowsAppImageSourceConverter);
            _typeTable[40] = typeof(global::Windows.UI.Xaml.Media.ImageSource);
            _typeTable[41] = typeof(global::CyvaLor.Controls.Selectors.AssumptionValueListTemplateSelector);
            _typeTable[42] = typeof(global::CyvaLor.Controls.Selectors.SectionHeaderTemplateSelector);
            _typeTable[43] = typeof(global::CyvaLor.Controls.Selectors.ExampleNodeSelector);
            _typeTable[44] = typeof(global::CyvaLor.Controls.Converters.ToLowerCaseConverter);
            _typeTable[45] = typeof(global::CyvaLor.Controls.View.Examples.RootSectionLinkPhoneView);
            _typeTable[46] = typeof(global::CyvaLor.Controls.View.Examples.ExamplePagePhoneView);
            _typeTable[47] = typeof(global::CyvaLor.Controls.SnappingUserControl);
            _typeTable[48] = typeof(global::CyvaLor.Controls.Layout.ColumnPanel);
            _typeTable[49] = typeof(global::Windows.UI.Xaml.Thickness);
            _typeTable[50] = typeof(int);
            _typeTable[51] = typeof(global::System.Collections.Generic.Dictionary<global::Windows.UI.Xaml.UIElement, global::Windows.Foundation.Rect>);
            _typeTable[52] = typeof(global::Windows.UI.Xaml.UIElement);
            _typeTable[53] = typeof(global::Windows.Foundation.Rect);
            _typeTable[54] = typeof(global::Windows.UI.Xaml.Media.Animation.Storyboard);
            _typeTable[55] = typeof(global::CyvaLor.Controls.View.Examples.RootSectionLinkView);
            _typeTable[56] = typeof(global::CyvaLor.Controls.View.Examples.ExamplePageView);
            _typeTable[57] = typeof(global::CyvaLor.Controls.View.Examples.SectionPhoneView);
            _typeTable[58] = typeof(global::CyvaLor.Controls.View.Examples.SectionView);
            _typeTable[59] = typeof(global::CyvaLor.Controls.View.GeneralizationView);
            _typeTable[60] = typeof(global::CyvaLor.Controls.View.ImageMapItemsControl);
            _typeTable[61] = typeof(global::CyvaLor.Controls.View.ImageMapView);
            _typeTable[62] = typeof(global::CyvaLor.Controls.Converters.ImageWidthToDecodePixelWidthConverter);
            _typeTable[63] = typeof(global::CyvaLor.Controls.Converters.StringToVisibilityConverter);
            _typeTable[64] = typeof(global::CyvaLor.Controls.Converters.DateTimeToCopyrightStringConverter);
            _typeTable[65] = typeof(global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector);
            _typeTable[66] = typeof(global::CyvaLor.Controls.View.SidebarLinksView);
            _typeTable[67] = typeof(global::CyvaLor.Controls.View.SourceView);
            _typeTable[68] = typeof(global::CyvaLor.Controls.View.RelatedQueriesView);
            _typeTable[69] = typeof(global::CyvaLor.Controls.View.NextStepsView);
            _typeTable[70] = typeof(global::CyvaLor.Controls.Converters.ImageMapExistsToVisibilityConverter);
            _typeTable[71] = typeof(global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector);
            _typeTable[72] = typeof(global::CyvaLor.Controls.Layout.WrapPanel);
            _typeTable[73] = typeof(global::CyvaLor.Controls.View.StatesView);
            _typeTable[74] = typeof(global::CyvaLor.Controls.View.SubPodView);
            _typeTable[75] = typeof(global::CyvaLor.Controls.View.PodView);
            _typeTable[76] = typeof(global::CyvaLor.Controls.Selectors.QueryInformationSelector);
            _typeTable[77] = typeof(global::CyvaLor.Controls.View.QueryInformationView);
            _typeTable[78] = typeof(global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter);
            _typeTable[79] = typeof(global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter);
            _typeTable[80] = typeof(global::CyvaLor.Controls.Converters.RequestStateToStringConverter);
            _typeTable[81] = typeof(global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector);
            _typeTable[82] = typeof(global::CyvaLor.Controls.Selectors.QueryResultViewModelTemplateSelector);
            _typeTable[83] = typeof(global::CyvaLor.Controls.View.WeatherBannerView);
            _typeTable[84] = typeof(global::CyvaLor.Controls.View.SiteBannerView);
            _typeTable[85] = typeof(global::CyvaLor.Controls.View.QueryResultView);
            _typeTable[86] = typeof(global::Windows.UI.Xaml.Visibility);
            _typeTable[87] = typeof(global::Windows.UI.Xaml.Media.Brush);
            _typeTable[88] = typeof(global::Windows.UI.Xaml.Media.SolidColorBrush);
            _typeTable[89] = typeof(global::CyvaLor.Controls.Selectors.PodStateSelector);
            _typeTable[90] = typeof(global::CyvaLor.Controls.Selectors.WarningTemplateSelector);
            _typeTable[91] = typeof(global::CyvaLor.Controls.View.WarningsView);
        }

        private int LookupTypeIndexByName(string typeName)
        {
            if (_typeNameTable == null)
            {
                InitTypeTables();
            }
            for (int i=0; i<_typeNameTable.Length; i++)
            {
                if(0 == string.CompareOrdinal(_typeNameTable[i], typeName))
                {
                    return i;
                }
            }
            return -1;
        }

        private int LookupTypeIndexByType(global::System.Type type)
        {
            if (_typeTable == null)
            {
                InitTypeTables();
            }
            for(int i=0; i<_typeTable.Length; i++)
            {
                if(type == _typeTable[i])
                {
                    return i;
                }
            }
            return -1;
        }

        private object Activate_0_StringCaseConverter() { return new global::CyvaLor.Controls.Converters.StringCaseConverter(); }

        private object Activate_3_BoolToOpacityConverter() { return new global::CyvaLor.Controls.Converters.BoolToOpacityConverter(); }

        private object Activate_4_FirstItemInListConverter() { return new global::CyvaLor.Controls.Converters.FirstItemInListConverter(); }

        private object Activate_5_ExamplesPageItemCountConverter() { return new global::CyvaLor.Controls.Converters.ExamplesPageItemCountConverter(); }

        private object Activate_6_BreadcrumbControl() { return new global::CyvaLor.Controls.BreadcrumbControl(); }

        private object Activate_9_BoolToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.BoolToVisibilityConverter(); }

        private object Activate_10_BoolToMoreLessConverter() { return new global::CyvaLor.Controls.Converters.BoolToMoreLessConverter(); }

        private object Activate_11_ExpandingCollection() { return new global::CyvaLor.Controls.ExpandingCollection(); }

        private object Activate_14_MorePanelItemsControl() { return new global::CyvaLor.Controls.Layout.MorePanelItemsControl(); }

        private object Activate_16_MorePanel() { return new global::CyvaLor.Controls.Layout.MorePanel(); }

        private object Activate_19_MorePanelControl() { return new global::CyvaLor.Controls.MorePanelControl(); }

        private object Activate_23_RecalculatingControl() { return new global::CyvaLor.Controls.RecalculatingControl(); }

        private object Activate_24_TextHyperlink() { return new global::CyvaLor.Controls.TextHyperlink(); }

        private object Activate_25_FirstItemCollapsedConverter() { return new global::CyvaLor.Controls.Converters.FirstItemCollapsedConverter(); }

        private object Activate_26_WindowsAppStyleConverter() { return new global::CyvaLor.Controls.Converters.WindowsAppStyleConverter(); }

        private object Activate_28_FormulaTemplateSelector() { return new global::CyvaLor.Controls.Selectors.FormulaTemplateSelector(); }

        private object Activate_29_CollectionCountToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.CollectionCountToVisibilityConverter(); }

        private object Activate_30_NullToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.NullToVisibilityConverter(); }

        private object Activate_31_TemplatedAssumptionView() { return new global::CyvaLor.Controls.View.Assumptions.TemplatedAssumptionView(); }

        private object Activate_32_FormulaVariableAssumptionView() { return new global::CyvaLor.Controls.View.Assumptions.FormulaVariableAssumptionView(); }

        private object Activate_33_FormulaTemplatedAssumptionView() { return new global::CyvaLor.Controls.View.Assumptions.FormulaTemplatedAssumptionView(); }

        private object Activate_34_ImageView() { return new global::CyvaLor.Controls.View.ImageView(); }

        private object Activate_35_FormulaAssumptionView() { return new global::CyvaLor.Controls.View.Assumptions.FormulaAssumptionView(); }

        private object Activate_36_TemplatedAssumptionSelector() { return new global::CyvaLor.Controls.Selectors.TemplatedAssumptionSelector(); }

        private object Activate_37_RemoveFirstItemConverter() { return new global::CyvaLor.Controls.Converters.RemoveFirstItemConverter(); }

        private object Activate_38_StringTrimConverter() { return new global::CyvaLor.Controls.Converters.StringTrimConverter(); }

        private object Activate_39_WindowsAppImageSourceConverter() { return new global::CyvaLor.Controls.Converters.WindowsAppImageSourceConverter(); }

        private object Activate_41_AssumptionValueListTemplateSelector() { return new global::CyvaLor.Controls.Selectors.AssumptionValueListTemplateSelector(); }

        private object Activate_42_SectionHeaderTemplateSelector() { return new global::CyvaLor.Controls.Selectors.SectionHeaderTemplateSelector(); }

        private object Activate_43_ExampleNodeSelector() { return new global::CyvaLor.Controls.Selectors.ExampleNodeSelector(); }

        private object Activate_44_ToLowerCaseConverter() { return new global::CyvaLor.Controls.Converters.ToLowerCaseConverter(); }

        private object Activate_45_RootSectionLinkPhoneView() { return new global::CyvaLor.Controls.View.Examples.RootSectionLinkPhoneView(); }

        private object Activate_46_ExamplePagePhoneView() { return new global::CyvaLor.Controls.View.Examples.ExamplePagePhoneView(); }

        private object Activate_47_SnappingUserControl() { return new global::CyvaLor.Controls.SnappingUserControl(); }

        private object Activate_48_ColumnPanel() { return new global::CyvaLor.Controls.Layout.ColumnPanel(); }

        private object Activate_55_RootSectionLinkView() { return new global::CyvaLor.Controls.View.Examples.RootSectionLinkView(); }

        private object Activate_56_ExamplePageView() { return new global::CyvaLor.Controls.View.Examples.ExamplePageView(); }

        private object Activate_57_SectionPhoneView() { return new global::CyvaLor.Controls.View.Examples.SectionPhoneView(); }

        private object Activate_58_SectionView() { return new global::CyvaLor.Controls.View.Examples.SectionView(); }

        private object Activate_59_GeneralizationView() { return new global::CyvaLor.Controls.View.GeneralizationView(); }

        private object Activate_60_ImageMapItemsControl() { return new global::CyvaLor.Controls.View.ImageMapItemsControl(); }

        private object Activate_61_ImageMapView() { return new global::CyvaLor.Controls.View.ImageMapView(); }

        private object Activate_62_ImageWidthToDecodePixelWidthConverter() { return new global::CyvaLor.Controls.Converters.ImageWidthToDecodePixelWidthConverter(); }

        private object Activate_63_StringToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.StringToVisibilityConverter(); }

        private object Activate_64_DateTimeToCopyrightStringConverter() { return new global::CyvaLor.Controls.Converters.DateTimeToCopyrightStringConverter(); }

        private object Activate_65_WindowsAppTemplateSelector() { return new global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector(); }

        private object Activate_66_SidebarLinksView() { return new global::CyvaLor.Controls.View.SidebarLinksView(); }

        private object Activate_67_SourceView() { return new global::CyvaLor.Controls.View.SourceView(); }

        private object Activate_68_RelatedQueriesView() { return new global::CyvaLor.Controls.View.RelatedQueriesView(); }

        private object Activate_69_NextStepsView() { return new global::CyvaLor.Controls.View.NextStepsView(); }

        private object Activate_70_ImageMapExistsToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.ImageMapExistsToVisibilityConverter(); }

        private object Activate_71_ExtrasTemplateSelector() { return new global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector(); }

        private object Activate_72_WrapPanel() { return new global::CyvaLor.Controls.Layout.WrapPanel(); }

        private object Activate_73_StatesView() { return new global::CyvaLor.Controls.View.StatesView(); }

        private object Activate_74_SubPodView() { return new global::CyvaLor.Controls.View.SubPodView(); }

        private object Activate_75_PodView() { return new global::CyvaLor.Controls.View.PodView(); }

        private object Activate_76_QueryInformationSelector() { return new global::CyvaLor.Controls.Selectors.QueryInformationSelector(); }

        private object Activate_77_QueryInformationView() { return new global::CyvaLor.Controls.View.QueryInformationView(); }

        private object Activate_78_CollectionCountToBoolConverter() { return new global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter(); }

        private object Activate_79_ErrorReasonToVisibilityConverter() { return new global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter(); }

        private object Activate_80_RequestStateToStringConverter() { return new global::CyvaLor.Controls.Converters.RequestStateToStringConverter(); }

        private object Activate_81_ErrorReasonTemplateSelector() { return new global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector(); }

        private object Activate_82_QueryResultViewModelTemplateSelector() { return new global::CyvaLor.Controls.Selectors.QueryResultViewModelTemplateSelector(); }

        private object Activate_83_WeatherBannerView() { return new global::CyvaLor.Controls.View.WeatherBannerView(); }

        private object Activate_84_SiteBannerView() { return new global::CyvaLor.Controls.View.SiteBannerView(); }

        private object Activate_85_QueryResultView() { return new global::CyvaLor.Controls.View.QueryResultView(); }

        private object Activate_89_PodStateSelector() { return new global::CyvaLor.Controls.Selectors.PodStateSelector(); }

        private object Activate_90_WarningTemplateSelector() { return new global::CyvaLor.Controls.Selectors.WarningTemplateSelector(); }

        private object Activate_91_WarningsView() { return new global::CyvaLor.Controls.View.WarningsView(); }

        private void MapAdd_51_Dictionary(object instance, object key, object item)
        {
            var collection = (global::System.Collections.Generic.IDictionary<global::Windows.UI.Xaml.UIElement, global::Windows.Foundation.Rect>)instance;
            var newKey = (global::Windows.UI.Xaml.UIElement)key;
            var newItem = (global::Windows.Foundation.Rect)item;
            collection.Add(newKey, newItem);
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class XamlSystemBaseType : global::Windows.UI.Xaml.Markup.IXamlType
    {
        string _fullName;
        global::System.Type _underlyingType;

        public XamlSystemBaseType(string fullName, global::System.Type underlyingType)
        {
            _fullName = fullName;
            _underlyingType = underlyingType;
        }

        public string FullName { get { return _fullName; } }

        public global::System.Type UnderlyingType
        {
            get
            {
                return _underlyingType;
            }
        }

        virtual public global::Windows.UI.Xaml.Markup.IXamlType BaseType { get { throw new global::System.NotImplementedException(); } }
        virtual public global::Windows.UI.Xaml.Markup.IXamlMember ContentProperty { get { throw new global::System.NotImplementedException(); } }
        virtual public global::Windows.UI.Xaml.Markup.IXamlMember GetMember(string name) { throw new global::System.NotImplementedException(); }
        virtual public bool IsArray { get { throw new global::System.NotImplementedException(); } }
        virtual public bool IsCollection { get { throw new global::System.NotImplementedException(); } }
        virtual public bool IsConstructible { get { throw new global::System.NotImplementedException(); } }
        virtual public bool IsDictionary { get { throw new global::System.NotImplementedException(); } }
        virtual public bool IsMarkupExtension { get { throw new global::System.NotImplementedException(); } }
        virtual public bool IsBindable { get { throw new global::System.NotImplementedException(); } }
        virtual public global::Windows.UI.Xaml.Markup.IXamlType ItemType { get { throw new global::System.NotImplementedException(); } }
        virtual public global::Windows.UI.Xaml.Markup.IXamlType KeyType { get { throw new global::System.NotImplementedException(); } }
        virtual public object ActivateInstance() { throw new global::System.NotImplementedException(); }
        virtual public void AddToMap(object instance, object key, object item)  { throw new global::System.NotImplementedException(); }
        virtual public void AddToVector(object instance, object item)  { throw new global::System.NotImplementedException(); }
        virtual public void RunInitializer()   { throw new global::System.NotImplementedException(); }
        virtual public object CreateFromString(string input)   { throw new global::System.NotImplementedException(); }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    internal delegate object Activator();
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    internal delegate void AddToDictionary(object instance, object key, object item);

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class XamlUserType : global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType
    {
        global::CyvaLor.CyvaLor_XamlTypeInfo.XamlTypeInfoProvider _provider;
        global::Windows.UI.Xaml.Markup.IXamlType _baseType;
        bool _isReturnTypeStub;
        bool _isLocalType;
        global::System.Collections.Generic.Dictionary<string, string> _memberNames;

        public XamlUserType(global::CyvaLor.CyvaLor_XamlTypeInfo.XamlTypeInfoProvider provider, string fullName, global::System.Type fullType, global::Windows.UI.Xaml.Markup.IXamlType baseType)
            :base(fullName, fullType)
        {
            _provider = provider;
            _baseType = baseType;
        }

        // --- Interface methods ----

        override public global::Windows.UI.Xaml.Markup.IXamlType BaseType { get { return _baseType; } }
        override public bool IsArray { get { return false; } }
        override public bool IsCollection { get { return false; } }
        override public bool IsConstructible { get { return (Activator != null); } }
        override public bool IsDictionary { get { return (DictionaryAdd != null); } }
        override public bool IsMarkupExtension { get { return false; } }
        override public bool IsBindable { get { return false; } }

        override public object ActivateInstance()
        {
            return Activator(); 
        }

        override public void AddToMap(object instance, object key, object item)
        {
            DictionaryAdd(instance, key, item);
        }

        public Activator Activator { get; set; }
        public AddToDictionary DictionaryAdd { get; set; }

        public void SetIsReturnTypeStub()
        {
            _isReturnTypeStub = true;
        }

        public void SetIsLocalType()
        {
            _isLocalType = true;
        }

        public void AddMemberName(string shortName)
        {
            if(_memberNames == null)
            {
                _memberNames =  new global::System.Collections.Generic.Dictionary<string,string>();
            }
            _memberNames.Add(shortName, FullName + "." + shortName);
        }
    }
}

#pragma warning restore 1591
