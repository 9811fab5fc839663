namespace CyvaLor.Controls.Selectors
{
    using Data;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml;

    public sealed partial class ExtrasTemplateSelector
    {
        /// <summary>
        /// Each template here has a WindowsPhone counterpart declared next to it. The provider
        /// casts every one to DataTemplate, so null is allowed and other types throw.
        /// </summary>
        public DataTemplate InfosTemplate
        {
            get { return (DataTemplate) GetValue( InfosTemplateProperty ); }
            set { SetValue( InfosTemplateProperty, value ); }
        }

        /// <summary>
        /// Phone counterpart of InfosTemplate.
        /// </summary>
        public DataTemplate WindowsPhoneInfosTemplate
        {
            get { return (DataTemplate) GetValue( WindowsPhoneInfosTemplateProperty ); }
            set { SetValue( WindowsPhoneInfosTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate NotesAndDefinitionsTemplate
        {
            get { return (DataTemplate) GetValue( NotesAndDefinitionsTemplateProperty ); }
            set { SetValue( NotesAndDefinitionsTemplateProperty, value ); }
        }

        /// <summary>
        /// Phone counterpart of NotesAndDefinitionsTemplate.
        /// </summary>
        public DataTemplate WindowsPhoneNotesAndDefinitionsTemplate
        {
            get { return (DataTemplate) GetValue( WindowsPhoneNotesAndDefinitionsTemplateProperty ); }
            set { SetValue( WindowsPhoneNotesAndDefinitionsTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate SatelliteTemplate
        {
            get { return (DataTemplate) GetValue( SatelliteTemplateProperty ); }
            set { SetValue( SatelliteTemplateProperty, value ); }
        }

        /// <summary>
        /// Phone counterpart of SatelliteTemplate.
        /// </summary>
        public DataTemplate WindowsPhoneSatelliteTemplate
        {
            get { return (DataTemplate) GetValue( WindowsPhoneSatelliteTemplateProperty ); }
            set { SetValue( WindowsPhoneSatelliteTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate UnitsTemplate
        {
            get { return (DataTemplate) GetValue( UnitsTemplateProperty ); }
            set { SetValue( UnitsTemplateProperty, value ); }
        }

        /// <summary>
        /// Phone counterpart of UnitsTemplate.
        /// </summary>
        public DataTemplate WindowsPhoneUnitsTemplate
        {
            get { return (DataTemplate) GetValue( WindowsPhoneUnitsTemplateProperty ); }
            set { SetValue( WindowsPhoneUnitsTemplateProperty, value ); }
        }
    }
}
