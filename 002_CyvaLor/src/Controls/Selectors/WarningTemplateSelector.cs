/*
 * Picks a template per warning type, but only when that type's template is set.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.Components.Warnings;

namespace CyvaLor.Controls.Selectors
{
    public class WarningTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ReinterpretTemplate { get; set; }
        public DataTemplate TipTemplate { get; set; }
        public DataTemplate DidYouMeanTemplate { get; set; }
        public DataTemplate TextWarningTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // An unset template makes the item fall through to the later checks and finally the
            // base selector instead of returning null. For example, a Tip with TipTemplate null
            // reaches the base selector unless it is also a DidYouMean or TextWarning.
            if (item is Reinterpret && ReinterpretTemplate != null)
                return ReinterpretTemplate;
            if (item is Tip && TipTemplate != null)
                return TipTemplate;
            if (item is DidYouMean && DidYouMeanTemplate != null)
                return DidYouMeanTemplate;
            if (item is TextWarning && TextWarningTemplate != null)
                return TextWarningTemplate;
            return base.SelectTemplateCore (item, container);
        }
    }
}
