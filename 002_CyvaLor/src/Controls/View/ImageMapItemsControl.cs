using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.View
{
    /// <summary>
    /// Lists the regions of an image map; each item is shown by the ItemTemplate set in markup.
    /// </summary>
    public class ImageMapItemsControl : ItemsControl
    {
    }
}
