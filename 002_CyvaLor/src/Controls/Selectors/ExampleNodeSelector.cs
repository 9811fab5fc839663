/*
 * Chooses the XAML data template for each examples item by its view-model type, with one settable
 * template property per node kind; items of any other type fall back to the base selector.
 */
using CyvaLor.ViewModels.Examples;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.Selectors
{
    public class ExampleNodeSelector : DataTemplateSelector
    {
        public DataTemplate RootSectionLinkTemplate { get; set; }
        public DataTemplate SectionLinkTemplate { get; set; }
        public DataTemplate SectionTemplate { get; set; }
        public DataTemplate InputTemplate { get; set; }
        public DataTemplate CaptionTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // The first matching type test wins, so a view-model class that derives from another
            // listed here must be tested above its base or it would get the base's template.
            if (item is RootSectionLinkViewModel)
            {
                return RootSectionLinkTemplate;
            }
            else if (item is SectionLinkViewModel)
            {
                return SectionLinkTemplate;
            }
            else if (item is SectionViewModel)
            {
                return SectionTemplate;
            }
            else if (item is InputViewModel)
            {
                return InputTemplate;
            }
            else if (item is CaptionViewModel)
            {
                return CaptionTemplate;
            }

            // Unmatched items, including null, reach the base implementation.
            return base.SelectTemplateCore(item, container);
        }
    }
}
