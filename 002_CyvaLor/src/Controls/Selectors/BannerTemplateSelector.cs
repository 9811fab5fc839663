/*
 * Chooses a banner's data template from the concrete type of its view model, and falls back to the
 * base selector when no template is found.
 */
namespace CyvaLor.Controls.Selectors
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using CyvaLor.ViewModels;

    public class BannerTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WeatherTemplate { get; set; }
        public DataTemplate AdTemplate { get; set; }
        public DataTemplate BelretroTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            var element = container as FrameworkElement ;

            var bannerItem = item as BannerViewModel ;

            DataTemplate returnTemplate = null ;

            // A template is looked up only when the container is a FrameworkElement and the item
            // is a BannerViewModel. Otherwise returnTemplate stays null.
            if ( ( element != null ) && ( bannerItem != null ) )
            {
                if ( bannerItem is WeatherBannerViewModel )
                {
                    returnTemplate = this.WeatherTemplate ;
                }
                else if ( bannerItem is AdBannerViewModel )
                {
                    returnTemplate = this.AdTemplate ;
                }
                else if ( bannerItem is BelretroBannerViewModel )
                {
                    returnTemplate = this.BelretroTemplate ;
                }
            }

            // A matching type whose template property was never set also ends up here with null,
            // so it goes to the base selector too.
            if ( returnTemplate != null )
                return returnTemplate ;

            return base.SelectTemplateCore( item, container ) ;
        }
    }
}
