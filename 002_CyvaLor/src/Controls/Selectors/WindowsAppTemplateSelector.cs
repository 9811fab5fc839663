/*
 * Returns one of two templates for every item, ignoring the item itself, according to a platform
 * flag.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls.Selectors
{
    public class WindowsAppTemplateSelector : DataTemplateSelector
    {
        public DataTemplate WindowsAppTemplate { get; set; }
        public DataTemplate WindowsPhoneAppTemplate { get; set; }

        /// <summary>
        /// Initialised from Globals.IsWindowsPhoneApp in the constructor; setting it afterwards,
        /// for instance from XAML, overrides that value for later selections.
        /// </summary>
        public bool IsWindowsPhoneApp { get; set; }

        public WindowsAppTemplateSelector()
        {
            IsWindowsPhoneApp = CyvaLor.Core.Globals.IsWindowsPhoneApp;
        }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            if (IsWindowsPhoneApp)
                return WindowsPhoneAppTemplate;
            else
                return WindowsAppTemplate;
        }
    }
}
