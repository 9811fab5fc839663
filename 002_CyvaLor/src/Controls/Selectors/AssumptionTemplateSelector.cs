/*
 * Chooses the data template for an assumption item by its runtime view model type, returning the
 * template property set for that type and deferring to the base selector for any other item.
 */
using Windows.UI.Xaml.Controls;
using CyvaLor.ViewModels.Assumptions;

namespace CyvaLor.Controls.Selectors {
    public class AssumptionTemplateSelector : DataTemplateSelector {
        public Windows.UI.Xaml.DataTemplate ClashTemplate { get; set; }

        public Windows.UI.Xaml.DataTemplate DescriptionTemplate { get; set; }

        public Windows.UI.Xaml.DataTemplate FormulaTemplate { get; set; }

        public Windows.UI.Xaml.DataTemplate SubCategoryTemplate { get; set; }

        protected override Windows.UI.Xaml.DataTemplate SelectTemplateCore(object item, Windows.UI.Xaml.DependencyObject container) {

            // Checks run top to bottom, so an item that is an instance of more than one of these
            // types gets the first matching template.
            if (item is ClashAssumptionViewModel) {
                return ClashTemplate;
            } else if (item is DescriptionAssumptionViewModel) {
                return DescriptionTemplate;
            } else if (item is FormulaAssumptionViewModel) {
                return FormulaTemplate;
            } else if (item is SubCategoryAssumptionViewModel) {
                return SubCategoryTemplate;
            }
            return base.SelectTemplateCore(item, container);
        }
    }
}
