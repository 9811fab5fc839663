/*
 * Chooses the template for each component of a query result: a pod, a generalization, or a list of
 * assumptions, warnings or banners. Collections match only when they are List<Assumption>,
 * List<Warning> or List<Banner>, or derive from one of these. Other collection types, such as
 * arrays, go to the base selector.
 */
namespace CyvaLor.Controls.Selectors
{
    using System.Collections.Generic;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using CyvaLor.Components;
    using CyvaLor.Components.Assumptions;
    using CyvaLor.Components.Pods;
    using CyvaLor.Components.Pods.Banners;
    using CyvaLor.Components.Warnings;

    public class QueryComponentsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PodTemplate { get; set; }
        public DataTemplate GeneralizationTemplate { get; set; }
        public DataTemplate AssumptionsTemplate { get; set; }
        public DataTemplate WarningsTemplate { get; set; }
        public DataTemplate BannersTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // Checks run top to bottom and the first match returns. An unset template property
            // returns null instead of falling through.
            if ( item is Pod )
            {
                return this.PodTemplate ;
            }
            else if ( item is Generalization )
            {
                return this.GeneralizationTemplate ;
            }
            else if ( item is List<Assumption> )
            {
                return this.AssumptionsTemplate ;
            }
            else if ( item is List<Warning> )
            {
                return this.WarningsTemplate ;
            }
            else if ( item is List<Banner> )
            {
                return this.BannersTemplate ;
            }

            return base.SelectTemplateCore( item, container ) ;
        }
    }
}
