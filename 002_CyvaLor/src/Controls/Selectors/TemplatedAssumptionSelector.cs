/*
 * Chooses a template for the parts of a templated assumption: strings, single AssumptionValue
 * objects, or any other enumerable.
 */
using System;
using System.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.Components.Assumptions;
using CyvaLor.ViewModels.Assumptions;

namespace CyvaLor.Controls.Selectors
{
    public class TemplatedAssumptionSelector : DataTemplateSelector
    {
        public DataTemplate StringTemplate { get; set; }
        public DataTemplate AssumptionValueTemplate { get; set; }
        public DataTemplate AssumptionValueListTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // String must be tested before IEnumerable, since a string is itself an enumerable of
            // characters and would otherwise get the list template.
            if (item is String)
                return StringTemplate;
            if (item is AssumptionValue)
                return AssumptionValueTemplate;
            if (item is IEnumerable)
                return AssumptionValueListTemplate;
            return base.SelectTemplateCore (item, container);
        }
    }
}
