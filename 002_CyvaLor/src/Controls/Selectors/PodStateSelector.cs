/*
 * Selects a template for a pod state by reading the container's DataContext rather than the item,
 * and tells a list of states apart from a single state.
 */
namespace CyvaLor.Controls.Selectors
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using CyvaLor.Components.Pods.States;
    using CyvaLor.Core;

    public class PodStateSelector : DataTemplateSelector
    {
        public DataTemplate SingleStateTemplate { get; set; }
        public DataTemplate StateListTemplate { get; set; }
        public DataTemplate PhoneStateListTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var element = container as FrameworkElement ;

            var state = element.DataContext as State ;

            if ( state != null )
            {
                // StateList is tested first. A returned template may be null if its property was
                // never set.
                if ( state is StateList )
                {
                    return this.StateListTemplate ;
                }
                else if ( state is SingleState )
                {
                    return this.SingleStateTemplate ;
                }
            }

            // A null DataContext, or a state of neither type, falls back to the base selector.
            return base.SelectTemplateCore( item, container ) ;
        }
    }
}
