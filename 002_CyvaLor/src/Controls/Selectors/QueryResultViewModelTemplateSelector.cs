/*
 * Chooses how each entry in a query result list is drawn: timeout markers, banners, assumption
 * kinds, generalization and future-topic entries, example sections, pods and next steps. Types are
 * tested in a fixed order and the first match returns its template. Next steps alone also depend
 * on Globals.IsWindowsPhoneApp, and anything unmatched goes to the base selector.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.ViewModels;
using CyvaLor.ViewModels.Assumptions;
using CyvaLor.ViewModels.Examples;
using CyvaLor.Core;

namespace CyvaLor.Controls.Selectors
{
    public class QueryResultViewModelTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ComputationTimeoutTemplate { get; set; }
        public DataTemplate NoMoreResultsTimeoutTemplate { get; set; }
        public DataTemplate AdBannerTemplate { get; set; }
        public DataTemplate BelretroBannerTemplate { get; set; }
        public DataTemplate WeatherBannerTemplate { get; set; }
        public DataTemplate ClashAssumptionTemplate { get; set; }
        public DataTemplate DescriptionAssumptionTemplate { get; set; }
        public DataTemplate SubCategoryAssumptionTemplate { get; set; }
        public DataTemplate FormulaAssumptionTemplate { get; set; }
        public DataTemplate GeneralizationTemplate { get; set; }
        public DataTemplate FutureTopicTemplate { get; set; }
        /// <summary>
        /// Returned for SectionViewModel, which is tested before PodViewModel and
        /// NextStepsViewModel.
        /// </summary>
        public DataTemplate ExampleSectionTemplate { get; set; }
        public DataTemplate PodTemplate { get; set; }
        public DataTemplate NextStepsTemplate { get; set; }
        public DataTemplate NextStepsPhoneTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // The two timeout markers are classes nested in QueryResultViewModel and are tested
            // before every view model type.
            if (item is QueryResultViewModel.ComputationTimeout)
                return ComputationTimeoutTemplate;
            else if (item is QueryResultViewModel.NoMoreResultsTimeout)
                return NoMoreResultsTimeoutTemplate;
            else if (item is WeatherBannerViewModel)
                return WeatherBannerTemplate;
            else if (item is AdBannerViewModel)
                return AdBannerTemplate;
            else if (item is BelretroBannerViewModel)
                return BelretroBannerTemplate;
            else if (item is FormulaAssumptionViewModel)
                return FormulaAssumptionTemplate;
            else if (item is ClashAssumptionViewModel)
                return ClashAssumptionTemplate;
            else if (item is DescriptionAssumptionViewModel)
                return DescriptionAssumptionTemplate;
            else if (item is SubCategoryAssumptionViewModel)
                return SubCategoryAssumptionTemplate;
            else if (item is GeneralizationViewModel)
                return GeneralizationTemplate;
            else if (item is FutureTopicViewModel)
                return FutureTopicTemplate;
            else if (item is SectionViewModel)
                return ExampleSectionTemplate;
            else if (item is PodViewModel)
                return PodTemplate;
            else if (item is NextStepsViewModel)
            {
                // Negated test: the desktop template is returned when the flag is false and the
                // phone template when it is true; the flag is read on every call.
                if (!Globals.IsWindowsPhoneApp)
                    return NextStepsTemplate;
                else
                    return NextStepsPhoneTemplate;
            }
            // Reached for any item, null included, that matches none of the types above.
            return base.SelectTemplateCore (item, container);
        }
    }
}
