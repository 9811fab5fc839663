/*
 * Selects a template for each kind of query information object by type, using types from the
 * Components.Warnings namespace. The checks run in order and the first matching type wins, so a
 * type that inherits from another listed one gets whichever comes first. Unmatched items go to the
 * base selector.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.Components.Warnings;

namespace CyvaLor.Controls.Selectors
{
    public class QueryInformationSelector : DataTemplateSelector
    {
        public DataTemplate DelimitersTemplate { get; set; }
        public DataTemplate SpellcheckTemplate { get; set; }
        public DataTemplate LanguageMessageTemplate { get; set; }
        public DataTemplate ReinterpretTemplate { get; set; }
        public DataTemplate TranslateTemplate { get; set; }
        public DataTemplate TipTemplate { get; set; }
        public DataTemplate DidYouMeanTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // Returns the template even if its property was never set, so an unset template yields
            // null here.
            if (item is Delimiters)
                return DelimitersTemplate;
            else if (item is Spellcheck)
                return SpellcheckTemplate;
            else if (item is LanguageMessage)
                return LanguageMessageTemplate;
            else if (item is Translation)
                return TranslateTemplate;
            else if (item is Reinterpret)
                return ReinterpretTemplate;
            else if (item is Tip)
                return TipTemplate;
            else if (item is DidYouMean)
                return DidYouMeanTemplate;
            return base.SelectTemplateCore (item, container);
        }
    }
}
