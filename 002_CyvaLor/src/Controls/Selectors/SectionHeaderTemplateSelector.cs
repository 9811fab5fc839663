/*
 * Returns the link template for section links, the plain template for other sections, and the base
 * selector's choice otherwise.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.ViewModels.Examples;

namespace CyvaLor.Controls.Selectors
{
    public class SectionHeaderTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SectionTemplate { get; set; }
        public DataTemplate SectionLinkTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // Tested first so that a section link which is also a SectionViewModel still gets the
            // link template.
            if(item is SectionLinkViewModel)
                return SectionLinkTemplate;
            if(item is SectionViewModel)
                return SectionTemplate;
            return base.SelectTemplateCore (item, container);
        }
    }
}
