/*
 * Picks the data template for an extras view model by its type. For each of the four types, a
 * separate WindowsPhone variant is used when Globals.IsWindowsPhoneApp is true. Items of any other
 * type go to the base selector.
 */
namespace CyvaLor.Controls.Selectors
{
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    using CyvaLor.Core;
    using CyvaLor.ViewModels;

    public class ExtrasTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// The properties without the WindowsPhone prefix serve the non-phone case, and each has a
        /// phone counterpart.
        /// </summary>
        public DataTemplate InfosTemplate { get; set; }
        public DataTemplate WindowsPhoneInfosTemplate { get; set; }
        public DataTemplate NotesAndDefinitionsTemplate { get; set; }
        public DataTemplate WindowsPhoneNotesAndDefinitionsTemplate { get; set; }
        public DataTemplate SatelliteTemplate { get; set; }
        public DataTemplate WindowsPhoneSatelliteTemplate { get; set; }
        public DataTemplate UnitsTemplate { get; set; }
        public DataTemplate WindowsPhoneUnitsTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            // Each branch returns its property directly, so a template left unset yields null
            // rather than the base selector's result.
            if ( item is InfosViewModel )
            {
                return !Globals.IsWindowsPhoneApp
                    ? this.InfosTemplate
                    : this.WindowsPhoneInfosTemplate ;
            }
            else if ( item is NotesAndDefinitionsViewModel )
            {
                return !Globals.IsWindowsPhoneApp
                    ? this.NotesAndDefinitionsTemplate
                    : this.WindowsPhoneNotesAndDefinitionsTemplate ;
            }
            else if ( item is SatelliteViewModel )
            {
                return !Globals.IsWindowsPhoneApp
                    ? this.SatelliteTemplate
                    : this.WindowsPhoneSatelliteTemplate ;
            }
            else if ( item is UnitsViewModel )
            {
                return !Globals.IsWindowsPhoneApp
                    ? this.UnitsTemplate
                    : this.WindowsPhoneUnitsTemplate ;
            }

            // The container is never inspected in this selector; it is only passed on here.
            return base.SelectTemplateCore( item, container ) ;
        }
    }
}
