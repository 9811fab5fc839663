/*
 * A site banner view model that adds no members of its own.
 */
using CyvaLor.Components.Pods.Banners;

namespace CyvaLor.ViewModels
{
    public class BelretroBannerViewModel : SiteBannerViewModel
    {
    }
}
