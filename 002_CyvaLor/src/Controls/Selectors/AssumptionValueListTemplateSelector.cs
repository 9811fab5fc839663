/*
 * Picks a list-entry template. AssumptionValue items get the phone or regular template depending
 * on Core.Globals.IsWindowsPhoneApp, divider items get ComboDividerTemplate, and anything else
 * goes to the base selector.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.Selectors
{
    public class AssumptionValueListTemplateSelector : DataTemplateSelector
    {
        public DataTemplate AssumptionValueTemplate { get; set; }
        public DataTemplate AssumptionValuePhoneTemplate { get; set; }

        public DataTemplate ComboDividerTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            if (item is Components.Assumptions.AssumptionValue)
            {
                // The platform flag is read on every call, not cached.
                if (Core.Globals.IsWindowsPhoneApp)
                    return AssumptionValuePhoneTemplate;
                else
                    return AssumptionValueTemplate;
            }
            else if (item is ViewModels.Assumptions.TemplatedAssumptionViewModel.ComboDivider)
                return ComboDividerTemplate;
            return base.SelectTemplateCore (item, container);
        }
    }
}
