/*
 * Chooses a template for formula view models by testing the item's type in a fixed order and
 * returning the template for the first match; items that match none go to the base selector.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using CyvaLor.ViewModels.Assumptions;

namespace CyvaLor.Controls.Selectors
{
    public class FormulaTemplateSelector : DataTemplateSelector
    {
        public DataTemplate FormulaDiagramTemplate { get; set; }
        public DataTemplate FormulaSolveTemplate { get; set; }
        public DataTemplate FormulaSelectTemplate { get; set; }
        public DataTemplate FormulaVariableTemplate { get; set; }
        public DataTemplate FormulaVariableSelectTemplate { get; set; }
        public DataTemplate FormulaVariableIncludeTemplate { get; set; }
        public DataTemplate FormulaVariableOptionTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // Order matters: an object that is an instance of more than one listed type gets the
            // template of the earliest check.
            if(item is FormulaDiagramViewModel)
            {
                return FormulaDiagramTemplate;
            }
            else if (item is FormulaSolveViewModel)
            {
                return FormulaSolveTemplate;
            }
            else if (item is FormulaVariableInputViewModel)
            {
                return FormulaVariableTemplate;
            }
            else if (item is FormulaVariableInputSelectViewModel)
            {
                return FormulaVariableSelectTemplate;
            }
            else if (item is FormulaVariableIncludeViewModel)
            {
                return FormulaVariableIncludeTemplate;
            }
            else if (item is TemplatedAssumptionViewModel)
            {
                // The general TemplatedAssumptionViewModel case is tested last and maps to
                // FormulaSelectTemplate.
                return FormulaSelectTemplate;
            }
            return base.SelectTemplateCore (item, container);
        }
    }
}
