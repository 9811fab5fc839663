/*
 * Declares an ad banner that adds nothing to the site banner it extends.
 */
namespace CyvaLor.ViewModels
{
    public class AdBannerViewModel : SiteBannerViewModel
    {
    }
}
