#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace CyvaLor.CyvaLor_XamlTypeInfo
{
    internal partial class XamlTypeInfoProvider
    {
        private object get_61_ColumnPanel_HorizontalMargin(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.HorizontalMargin;
        }
        private void set_61_ColumnPanel_HorizontalMargin(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.HorizontalMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_62_ColumnPanel_VerticalScreenPercent(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.VerticalScreenPercent;
        }
        private void set_62_ColumnPanel_VerticalScreenPercent(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.VerticalScreenPercent = (double)Value;
        }
        private object get_63_ColumnPanel_TileMargin(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.TileMargin;
        }
        private void set_63_ColumnPanel_TileMargin(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.TileMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_64_ColumnPanel_VerticalMargin(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.VerticalMargin;
        }
        private void set_64_ColumnPanel_VerticalMargin(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.VerticalMargin = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_65_ColumnPanel_VerticalThreshold(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.VerticalThreshold;
        }
        private void set_65_ColumnPanel_VerticalThreshold(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.VerticalThreshold = (double)Value;
        }
        private object get_66_ColumnPanel_VerticalBehaviorEnabled(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.VerticalBehaviorEnabled;
        }
        private void set_66_ColumnPanel_VerticalBehaviorEnabled(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.VerticalBehaviorEnabled = (bool)Value;
        }
        private object get_67_ColumnPanel_ScrollViewerChild(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.ScrollViewerChild;
        }
        private void set_67_ColumnPanel_ScrollViewerChild(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.ScrollViewerChild = (bool)Value;
        }
        private object get_68_ColumnPanel_RightAlignLastColumn(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.RightAlignLastColumn;
        }
        private void set_68_ColumnPanel_RightAlignLastColumn(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.RightAlignLastColumn = (bool)Value;
        }
        private object get_69_ColumnPanel_AnimateHeight(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.AnimateHeight;
        }
        private void set_69_ColumnPanel_AnimateHeight(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.AnimateHeight = (bool)Value;
        }
        private object get_70_ColumnPanel_FadeAnimationMilliseconds(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.FadeAnimationMilliseconds;
        }
        private void set_70_ColumnPanel_FadeAnimationMilliseconds(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.FadeAnimationMilliseconds = (int)Value;
        }
        private object get_71_ColumnPanel_SlideAnimationMilliseconds(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.SlideAnimationMilliseconds;
        }
        private void set_71_ColumnPanel_SlideAnimationMilliseconds(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.SlideAnimationMilliseconds = (int)Value;
        }
        private object get_72_ColumnPanel_HeightAnimationMilliseconds(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.HeightAnimationMilliseconds;
        }
        private void set_72_ColumnPanel_HeightAnimationMilliseconds(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.HeightAnimationMilliseconds = (int)Value;
        }
        private object get_73_ColumnPanel_LetConsumeColumnDecideWidth(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.LetConsumeColumnDecideWidth;
        }
        private void set_73_ColumnPanel_LetConsumeColumnDecideWidth(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.LetConsumeColumnDecideWidth = (bool)Value;
        }
        private object get_74_ColumnPanel_ColumnCount(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.ColumnCount;
        }
        private void set_74_ColumnPanel_ColumnCount(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.ColumnCount = (int)Value;
        }
        private object get_75_ColumnPanel_IsVertical(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.IsVertical;
        }
        private void set_75_ColumnPanel_IsVertical(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.IsVertical = (bool)Value;
        }
        private object get_76_ColumnPanel_ElementArrangements(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.ElementArrangements;
        }
        private void set_76_ColumnPanel_ElementArrangements(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.ElementArrangements = (global::System.Collections.Generic.Dictionary<global::Windows.UI.Xaml.UIElement, global::Windows.Foundation.Rect>)Value;
        }
        private object get_77_ColumnPanel_ControlStoryboard(object instance)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            return that.ControlStoryboard;
        }
        private void set_77_ColumnPanel_ControlStoryboard(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel that = (global::CyvaLor.Controls.Layout.ColumnPanel)instance;
            that.ControlStoryboard = (global::Windows.UI.Xaml.Media.Animation.Storyboard)Value;
        }
        private object get_78_ColumnPanel_ConsumeColumn(object instance)
        {
            return global::CyvaLor.Controls.Layout.ColumnPanel.GetConsumeColumn((global::Windows.UI.Xaml.UIElement)instance);
        }
        private void set_78_ColumnPanel_ConsumeColumn(object instance, object Value)
        {
            global::CyvaLor.Controls.Layout.ColumnPanel.SetConsumeColumn((global::Windows.UI.Xaml.UIElement)instance, (bool)Value);
        }
        private object get_79_ExamplePageView_ExampleTemplate(object instance)
        {
            global::CyvaLor.Controls.View.Examples.ExamplePageView that = (global::CyvaLor.Controls.View.Examples.ExamplePageView)instance;
            return that.ExampleTemplate;
        }
        private void set_79_ExamplePageView_ExampleTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.View.Examples.ExamplePageView that = (global::CyvaLor.Controls.View.Examples.ExamplePageView)instance;
            that.ExampleTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_80_ImageMapView_ShowImageMap(object instance)
        {
            global::CyvaLor.Controls.View.ImageMapView that = (global::CyvaLor.Controls.View.ImageMapView)instance;
            return that.ShowImageMap;
        }
        private void set_80_ImageMapView_ShowImageMap(object instance, object Value)
        {
            global::CyvaLor.Controls.View.ImageMapView that = (global::CyvaLor.Controls.View.ImageMapView)instance;
            that.ShowImageMap = (bool)Value;
        }
        private object get_81_StringToVisibilityConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.StringToVisibilityConverter that = (global::CyvaLor.Controls.Converters.StringToVisibilityConverter)instance;
            return that.Invert;
        }
        private void set_81_StringToVisibilityConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.StringToVisibilityConverter that = (global::CyvaLor.Controls.Converters.StringToVisibilityConverter)instance;
            that.Invert = (bool)Value;
        }
        private object get_82_WindowsAppTemplateSelector_WindowsAppTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            return that.WindowsAppTemplate;
        }
        private void set_82_WindowsAppTemplateSelector_WindowsAppTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            that.WindowsAppTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_83_WindowsAppTemplateSelector_WindowsPhoneAppTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            return that.WindowsPhoneAppTemplate;
        }
        private void set_83_WindowsAppTemplateSelector_WindowsPhoneAppTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            that.WindowsPhoneAppTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_84_WindowsAppTemplateSelector_IsWindowsPhoneApp(object instance)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            return that.IsWindowsPhoneApp;
        }
        private void set_84_WindowsAppTemplateSelector_IsWindowsPhoneApp(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector that = (global::CyvaLor.Controls.Selectors.WindowsAppTemplateSelector)instance;
            that.IsWindowsPhoneApp = (bool)Value;
        }
        private object get_85_NextStepsView_FeedbackCommand(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.FeedbackCommand;
        }
        private void set_85_NextStepsView_FeedbackCommand(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.FeedbackCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_86_NextStepsView_RateAppCommand(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.RateAppCommand;
        }
        private void set_86_NextStepsView_RateAppCommand(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.RateAppCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_87_NextStepsView_ShareCommand(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.ShareCommand;
        }
        private void set_87_NextStepsView_ShareCommand(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.ShareCommand = (global::System.Windows.Input.ICommand)Value;
        }
        private object get_88_NextStepsView_ShowNextStepsHeader(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.ShowNextStepsHeader;
        }
        private void set_88_NextStepsView_ShowNextStepsHeader(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.ShowNextStepsHeader = (bool)Value;
        }
        private object get_89_NextStepsView_ShowAdditionalCommands(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.ShowAdditionalCommands;
        }
        private void set_89_NextStepsView_ShowAdditionalCommands(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.ShowAdditionalCommands = (bool)Value;
        }
        private object get_90_NextStepsView_InternalPadding(object instance)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            return that.InternalPadding;
        }
        private void set_90_NextStepsView_InternalPadding(object instance, object Value)
        {
            global::CyvaLor.Controls.View.NextStepsView that = (global::CyvaLor.Controls.View.NextStepsView)instance;
            that.InternalPadding = (global::Windows.UI.Xaml.Thickness)Value;
        }
        private object get_91_ExtrasTemplateSelector_InfosTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.InfosTemplate;
        }
        private void set_91_ExtrasTemplateSelector_InfosTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.InfosTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_92_ExtrasTemplateSelector_WindowsPhoneInfosTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.WindowsPhoneInfosTemplate;
        }
        private void set_92_ExtrasTemplateSelector_WindowsPhoneInfosTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.WindowsPhoneInfosTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_93_ExtrasTemplateSelector_NotesAndDefinitionsTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.NotesAndDefinitionsTemplate;
        }
        private void set_93_ExtrasTemplateSelector_NotesAndDefinitionsTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.NotesAndDefinitionsTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_94_ExtrasTemplateSelector_WindowsPhoneNotesAndDefinitionsTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.WindowsPhoneNotesAndDefinitionsTemplate;
        }
        private void set_94_ExtrasTemplateSelector_WindowsPhoneNotesAndDefinitionsTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.WindowsPhoneNotesAndDefinitionsTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_95_ExtrasTemplateSelector_SatelliteTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.SatelliteTemplate;
        }
        private void set_95_ExtrasTemplateSelector_SatelliteTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.SatelliteTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_96_ExtrasTemplateSelector_WindowsPhoneSatelliteTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.WindowsPhoneSatelliteTemplate;
        }
        private void set_96_ExtrasTemplateSelector_WindowsPhoneSatelliteTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.WindowsPhoneSatelliteTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_97_ExtrasTemplateSelector_UnitsTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.UnitsTemplate;
        }
        private void set_97_ExtrasTemplateSelector_UnitsTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.UnitsTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_98_ExtrasTemplateSelector_WindowsPhoneUnitsTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            return that.WindowsPhoneUnitsTemplate;
        }
        private void set_98_ExtrasTemplateSelector_WindowsPhoneUnitsTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector that = (global::CyvaLor.Controls.Selectors.ExtrasTemplateSelector)instance;
            that.WindowsPhoneUnitsTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_99_SubPodView_ShowImageMap(object instance)
        {
            global::CyvaLor.Controls.View.SubPodView that = (global::CyvaLor.Controls.View.SubPodView)instance;
            return that.ShowImageMap;
        }
        private void set_99_SubPodView_ShowImageMap(object instance, object Value)
        {
            global::CyvaLor.Controls.View.SubPodView that = (global::CyvaLor.Controls.View.SubPodView)instance;
            that.ShowImageMap = (bool)Value;
        }
        private object get_100_PodView_UrlCommand(object instance)
        {
            global::CyvaLor.Controls.View.PodView that = (global::CyvaLor.Controls.View.PodView)instance;
            return that.UrlCommand;
        }
        private object get_101_PodView_ShowImageMap(object instance)
        {
            global::CyvaLor.Controls.View.PodView that = (global::CyvaLor.Controls.View.PodView)instance;
            return that.ShowImageMap;
        }
        private void set_101_PodView_ShowImageMap(object instance, object Value)
        {
            global::CyvaLor.Controls.View.PodView that = (global::CyvaLor.Controls.View.PodView)instance;
            that.ShowImageMap = (bool)Value;
        }
        private object get_102_QueryInformationSelector_LanguageMessageTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.LanguageMessageTemplate;
        }
        private void set_102_QueryInformationSelector_LanguageMessageTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.LanguageMessageTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_103_QueryInformationSelector_ReinterpretTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.ReinterpretTemplate;
        }
        private void set_103_QueryInformationSelector_ReinterpretTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.ReinterpretTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_104_QueryInformationSelector_SpellcheckTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.SpellcheckTemplate;
        }
        private void set_104_QueryInformationSelector_SpellcheckTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.SpellcheckTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_105_QueryInformationSelector_TranslateTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.TranslateTemplate;
        }
        private void set_105_QueryInformationSelector_TranslateTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.TranslateTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_106_QueryInformationSelector_DelimitersTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.DelimitersTemplate;
        }
        private void set_106_QueryInformationSelector_DelimitersTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.DelimitersTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_107_QueryInformationSelector_TipTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.TipTemplate;
        }
        private void set_107_QueryInformationSelector_TipTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.TipTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_108_QueryInformationSelector_DidYouMeanTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            return that.DidYouMeanTemplate;
        }
        private void set_108_QueryInformationSelector_DidYouMeanTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.QueryInformationSelector that = (global::CyvaLor.Controls.Selectors.QueryInformationSelector)instance;
            that.DidYouMeanTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_109_CollectionCountToBoolConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter that = (global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter)instance;
            return that.Invert;
        }
        private void set_109_CollectionCountToBoolConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter that = (global::CyvaLor.Controls.Converters.CollectionCountToBoolConverter)instance;
            that.Invert = (bool)Value;
        }
        private object get_110_ErrorReasonToVisibilityConverter_Invert(object instance)
        {
            global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter that = (global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter)instance;
            return that.Invert;
        }
        private void set_110_ErrorReasonToVisibilityConverter_Invert(object instance, object Value)
        {
            global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter that = (global::CyvaLor.Controls.Converters.ErrorReasonToVisibilityConverter)instance;
            that.Invert = (bool)Value;
        }
        private object get_111_ErrorReasonTemplateSelector_ServerNotFoundTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            return that.ServerNotFoundTemplate;
        }
        private void set_111_ErrorReasonTemplateSelector_ServerNotFoundTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            that.ServerNotFoundTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_112_ErrorReasonTemplateSelector_ServerNotRespondingTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            return that.ServerNotRespondingTemplate;
        }
        private void set_112_ErrorReasonTemplateSelector_ServerNotRespondingTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            that.ServerNotRespondingTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
        private object get_113_ErrorReasonTemplateSelector_ServerCouldNotInterpretTemplate(object instance)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            return that.ServerCouldNotInterpretTemplate;
        }
        private void set_113_ErrorReasonTemplateSelector_ServerCouldNotInterpretTemplate(object instance, object Value)
        {
            global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector that = (global::CyvaLor.Controls.Selectors.ErrorReasonTemplateSelector)instance;
            that.ServerCouldNotInterpretTemplate = (global::Windows.UI.Xaml.DataTemplate)Value;
        }
    }
}
