#pragma warning disable 1591

namespace CyvaLor.CyvaLor_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private Windows.UI.Xaml.Markup.IXamlType CreateXamlType(int typeIndex)
        {
            global::Windows.UI.Xaml.Markup.IXamlType xamlType = null;
            global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType userType;
            string typeName = _typeNameTable[typeIndex];
            System.Type type = _typeTable[typeIndex];

            switch (typeIndex)
            {
            case 0:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_0_StringCaseConverter;
                userType.AddMemberName("ToUpper");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 1:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 2:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 3:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_3_BoolToOpacityConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 4:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_4_FirstItemInListConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 5:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_5_ExamplesPageItemCountConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 6:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_6_BreadcrumbControl;
                userType.AddMemberName("VerticalThreshold");
                userType.AddMemberName("IsVertical");
                userType.AddMemberName("UseCollapsedBreadcrumb");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 7:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 8:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 9:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_9_BoolToVisibilityConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 10:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_10_BoolToMoreLessConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 11:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_11_ExpandingCollection;
                userType.AddMemberName("IsExpanded");
                userType.AddMemberName("CollapsedControl");
                userType.AddMemberName("ExpandedControl");
                userType.AddMemberName("ExpandCommand");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 12:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 13:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 14:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ItemsControl"));
                userType.Activator = Activate_14_MorePanelItemsControl;
                userType.AddMemberName("MoreCommand");
                userType.AddMemberName("MoreCommandParameter");
                userType.AddMemberName("Panel");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 15:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 16:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                userType.Activator = Activate_16_MorePanel;
                userType.AddMemberName("HasMoreItems");
                userType.AddMemberName("ExpandDrawnItems");
                userType.AddMemberName("ItemMargin");
                userType.AddMemberName("CannotBeLast");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 17:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 18:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 19:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_19_MorePanelControl;
                userType.AddMemberName("HeaderText");
                userType.AddMemberName("ItemsSource");
                userType.AddMemberName("ItemTemplate");
                userType.AddMemberName("ItemTemplateSelector");
                userType.AddMemberName("MoreCommand");
                userType.AddMemberName("MoreCommandParameter");
                userType.AddMemberName("ExpandDrawnItems");
                userType.AddMemberName("ItemMargin");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 20:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 21:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, null);
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 22:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 23:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_23_RecalculatingControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 24:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_24_TextHyperlink;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 25:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_25_FirstItemCollapsedConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 26:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_26_WindowsAppStyleConverter;
                userType.AddMemberName("DesktopStyle");
                userType.AddMemberName("PhoneStyle");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 27:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 28:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_28_FormulaTemplateSelector;
                userType.AddMemberName("FormulaSolveTemplate");
                userType.AddMemberName("FormulaSelectTemplate");
                userType.AddMemberName("FormulaVariableTemplate");
                userType.AddMemberName("FormulaVariableSelectTemplate");
                userType.AddMemberName("FormulaVariableIncludeTemplate");
                userType.AddMemberName("FormulaVariableOptionTemplate");
                userType.AddMemberName("FormulaDiagramTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 29:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_29_CollectionCountToVisibilityConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 30:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_30_NullToVisibilityConverter;
                userType.AddMemberName("Invert");
                userType.AddMemberName("StringTest");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 31:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_31_TemplatedAssumptionView;
                userType.AddMemberName("Command");
                userType.AddMemberName("BorderStyle");
                userType.AddMemberName("IsExpanded");
                userType.AddMemberName("ExpandCommand");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 32:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_32_FormulaVariableAssumptionView;
                userType.AddMemberName("Command");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 33:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_33_FormulaTemplatedAssumptionView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 34:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_34_ImageView;
                userType.AddMemberName("ShrinkToFit");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 35:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_35_FormulaAssumptionView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 36:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_36_TemplatedAssumptionSelector;
                userType.AddMemberName("StringTemplate");
                userType.AddMemberName("AssumptionValueTemplate");
                userType.AddMemberName("AssumptionValueListTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 37:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_37_RemoveFirstItemConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 38:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_38_StringTrimConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 39:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_39_WindowsAppImageSourceConverter;
                userType.AddMemberName("DesktopSource");
                userType.AddMemberName("PhoneSource");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 40:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 41:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_41_AssumptionValueListTemplateSelector;
                userType.AddMemberName("AssumptionValueTemplate");
                userType.AddMemberName("AssumptionValuePhoneTemplate");
                userType.AddMemberName("ComboDividerTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 42:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_42_SectionHeaderTemplateSelector;
                userType.AddMemberName("SectionTemplate");
                userType.AddMemberName("SectionLinkTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 43:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_43_ExampleNodeSelector;
                userType.AddMemberName("RootSectionLinkTemplate");
                userType.AddMemberName("SectionLinkTemplate");
                userType.AddMemberName("SectionTemplate");
                userType.AddMemberName("CaptionTemplate");
                userType.AddMemberName("InputTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 44:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_44_ToLowerCaseConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 45:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_45_RootSectionLinkPhoneView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 46:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_46_ExamplePagePhoneView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 47:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_47_SnappingUserControl;
                userType.AddMemberName("VerticalThreshold");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 48:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                userType.Activator = Activate_48_ColumnPanel;
                userType.AddMemberName("ColumnWidth");
                userType.AddMemberName("HorizontalMargin");
                userType.AddMemberName("VerticalScreenPercent");
                userType.AddMemberName("TileMargin");
                userType.AddMemberName("VerticalMargin");
                userType.AddMemberName("VerticalThreshold");
                userType.AddMemberName("VerticalBehaviorEnabled");
                userType.AddMemberName("ScrollViewerChild");
                userType.AddMemberName("RightAlignLastColumn");
                userType.AddMemberName("AnimateHeight");
                userType.AddMemberName("FadeAnimationMilliseconds");
                userType.AddMemberName("SlideAnimationMilliseconds");
                userType.AddMemberName("HeightAnimationMilliseconds");
                userType.AddMemberName("LetConsumeColumnDecideWidth");
                userType.AddMemberName("ColumnCount");
                userType.AddMemberName("IsVertical");
                userType.AddMemberName("ElementArrangements");
                userType.AddMemberName("ControlStoryboard");
                userType.AddMemberName("ConsumeColumn");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 49:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 50:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 51:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.DictionaryAdd = MapAdd_51_Dictionary;
                userType.SetIsReturnTypeStub();
                xamlType = userType;
                break;

            case 52:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 53:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 54:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 55:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_55_RootSectionLinkView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 56:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CyvaLor.Controls.SnappingUserControl"));
                userType.Activator = Activate_56_ExamplePageView;
                userType.AddMemberName("ExampleTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 57:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_57_SectionPhoneView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 58:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_58_SectionView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 59:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_59_GeneralizationView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 60:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.ItemsControl"));
                userType.Activator = Activate_60_ImageMapItemsControl;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 61:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_61_ImageMapView;
                userType.AddMemberName("ShowImageMap");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 62:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_62_ImageWidthToDecodePixelWidthConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 63:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_63_StringToVisibilityConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 64:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_64_DateTimeToCopyrightStringConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 65:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_65_WindowsAppTemplateSelector;
                userType.AddMemberName("WindowsAppTemplate");
                userType.AddMemberName("WindowsPhoneAppTemplate");
                userType.AddMemberName("IsWindowsPhoneApp");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 66:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_66_SidebarLinksView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 67:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_67_SourceView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 68:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_68_RelatedQueriesView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 69:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_69_NextStepsView;
                userType.AddMemberName("FeedbackCommand");
                userType.AddMemberName("RateAppCommand");
                userType.AddMemberName("ShareCommand");
                userType.AddMemberName("ShowNextStepsHeader");
                userType.AddMemberName("ShowAdditionalCommands");
                userType.AddMemberName("InternalPadding");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 70:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_70_ImageMapExistsToVisibilityConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 71:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_71_ExtrasTemplateSelector;
                userType.AddMemberName("InfosTemplate");
                userType.AddMemberName("WindowsPhoneInfosTemplate");
                userType.AddMemberName("NotesAndDefinitionsTemplate");
                userType.AddMemberName("WindowsPhoneNotesAndDefinitionsTemplate");
                userType.AddMemberName("SatelliteTemplate");
                userType.AddMemberName("WindowsPhoneSatelliteTemplate");
                userType.AddMemberName("UnitsTemplate");
                userType.AddMemberName("WindowsPhoneUnitsTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 72:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.Panel"));
                userType.Activator = Activate_72_WrapPanel;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 73:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_73_StatesView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 74:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_74_SubPodView;
                userType.AddMemberName("ShowImageMap");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 75:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_75_PodView;
                userType.AddMemberName("UrlCommand");
                userType.AddMemberName("ShowImageMap");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 76:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_76_QueryInformationSelector;
                userType.AddMemberName("LanguageMessageTemplate");
                userType.AddMemberName("ReinterpretTemplate");
                userType.AddMemberName("SpellcheckTemplate");
                userType.AddMemberName("TranslateTemplate");
                userType.AddMemberName("DelimitersTemplate");
                userType.AddMemberName("TipTemplate");
                userType.AddMemberName("DidYouMeanTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 77:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_77_QueryInformationView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 78:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_78_CollectionCountToBoolConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 79:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_79_ErrorReasonToVisibilityConverter;
                userType.AddMemberName("Invert");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 80:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Object"));
                userType.Activator = Activate_80_RequestStateToStringConverter;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 81:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_81_ErrorReasonTemplateSelector;
                userType.AddMemberName("ServerNotFoundTemplate");
                userType.AddMemberName("ServerNotRespondingTemplate");
                userType.AddMemberName("ServerCouldNotInterpretTemplate");
                userType.AddMemberName("CouldNotParseResultTemplate");
                userType.AddMemberName("BlockedInputTemplate");
                userType.AddMemberName("BlockedIPTemplate");
                userType.AddMemberName("ErrorWithMessageTemplate");
                userType.AddMemberName("UnknownErrorTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 82:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_82_QueryResultViewModelTemplateSelector;
                userType.AddMemberName("ComputationTimeoutTemplate");
                userType.AddMemberName("NoMoreResultsTimeoutTemplate");
                userType.AddMemberName("AdBannerTemplate");
                userType.AddMemberName("BelretroBannerTemplate");
                userType.AddMemberName("WeatherBannerTemplate");
                userType.AddMemberName("GeneralizationTemplate");
                userType.AddMemberName("ClashAssumptionTemplate");
                userType.AddMemberName("DescriptionAssumptionTemplate");
                userType.AddMemberName("SubCategoryAssumptionTemplate");
                userType.AddMemberName("FormulaAssumptionTemplate");
                userType.AddMemberName("ExampleSectionTemplate");
                userType.AddMemberName("PodTemplate");
                userType.AddMemberName("NextStepsTemplate");
                userType.AddMemberName("NextStepsPhoneTemplate");
                userType.AddMemberName("FutureTopicTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 83:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_83_WeatherBannerView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 84:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_84_SiteBannerView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 85:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("CyvaLor.Controls.SnappingUserControl"));
                userType.Activator = Activate_85_QueryResultView;
                userType.AddMemberName("FeedbackCommand");
                userType.AddMemberName("RateAppCommand");
                userType.AddMemberName("ShareCommand");
                userType.AddMemberName("ShowTipsCommand");
                userType.AddMemberName("Recalculating");
                userType.AddMemberName("NextStepsVisibility");
                userType.AddMemberName("NoResultsReceivedTemplate");
                userType.AddMemberName("ErrorBannerStyle");
                userType.AddMemberName("ErrorBannerImage");
                userType.AddMemberName("QueryResultTemplate");
                userType.AddMemberName("ProgressIndicatorTextBrush");
                userType.AddMemberName("ProgressRingForegroundBrush");
                userType.AddMemberName("ProgressBarStyle");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 86:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 87:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 88:
                xamlType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlSystemBaseType(typeName, type);
                break;

            case 89:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_89_PodStateSelector;
                userType.AddMemberName("SingleStateTemplate");
                userType.AddMemberName("StateListTemplate");
                userType.AddMemberName("PhoneStateListTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 90:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.DataTemplateSelector"));
                userType.Activator = Activate_90_WarningTemplateSelector;
                userType.AddMemberName("ReinterpretTemplate");
                userType.AddMemberName("TextWarningTemplate");
                userType.AddMemberName("TipTemplate");
                userType.AddMemberName("DidYouMeanTemplate");
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            case 91:
                userType = new global::CyvaLor.CyvaLor_XamlTypeInfo.XamlUserType(this, typeName, type, GetXamlTypeByName("Windows.UI.Xaml.Controls.UserControl"));
                userType.Activator = Activate_91_WarningsView;
                userType.SetIsLocalType();
                xamlType = userType;
                break;

            }
            return xamlType;
        }
        private object get_0_StringCaseConverter_ToUpper(object instance)
        {
            global::CyvaLor.Controls.Converters.StringCaseConverter that = (global::CyvaLor.Controls.Converters.StringCaseConverter)instance;
            return that.ToUpper;
        }
        private void set_0_StringCaseConverter_ToUpper(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.StringCaseConverter that = (global::CyvaLor.Controls.Converters.StringCaseConverter)instance;
            that.ToUpper = (bool)Value;
        }

        private object get_1_BoolToOpacityConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.BoolToOpacityConverter that = (global::CyvaLor.Controls.Converters.BoolToOpacityConverter)instance;
            return that.Invert;
        }
        private void set_1_BoolToOpacityConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.BoolToOpacityConverter that = (global::CyvaLor.Controls.Converters.BoolToOpacityConverter)instance;
            that.Invert = (bool)Value;
        }

        private object get_2_BreadcrumbControl_VerticalThreshold(object instance)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            return that.VerticalThreshold;
        }
        private void set_2_BreadcrumbControl_VerticalThreshold(object instance, object Value)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            that.VerticalThreshold = (double)Value;
        }

        private object get_3_BreadcrumbControl_IsVertical(object instance)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            return that.IsVertical;
        }
        private void set_3_BreadcrumbControl_IsVertical(object instance, object Value)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            that.IsVertical = (bool)Value;
        }

        private object get_4_BreadcrumbControl_UseCollapsedBreadcrumb(object instance)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            return that.UseCollapsedBreadcrumb;
        }
        private void set_4_BreadcrumbControl_UseCollapsedBreadcrumb(object instance, object Value)
        {
            global::CyvaLor.Controls.BreadcrumbControl that = (global::CyvaLor.Controls.BreadcrumbControl)instance;
            that.UseCollapsedBreadcrumb = (bool)Value;
        }

        private object get_5_BoolToVisibilityConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.BoolToVisibilityConverter that = (global::CyvaLor.Controls.Converters.BoolToVisibilityConverter)instance;
            return that.Invert;
        }
        private void set_5_BoolToVisibilityConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.BoolToVisibilityConverter that = (global::CyvaLor.Controls.Converters.BoolToVisibilityConverter)instance;
            that.Invert = (bool)Value;
        }

        private object get_6_BoolToMoreLessConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.BoolToMoreLessConverter that = (global::CyvaLor.Controls.Converters.BoolToMoreLessConverter)instance;
            return that.Invert;
        }
        private void set_6_BoolToMoreLessConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.BoolToMoreLessConverter that = (global::CyvaLor.Controls.Converters.BoolToMoreLessConverter)instance;
            that.Invert = (bool)Value;
        }

        private object get_7_ExpandingCollection_IsExpanded(object instance)
        {
            global::CyvaLor.Controls.ExpandingCollection that = (global::CyvaLor.Controls.ExpandingCollection)instance;
            return that.IsExpanded;
        }
    }
}

#pragma warning restore 1591
