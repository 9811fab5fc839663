namespace CyvaLor.Controls.Selectors
{
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml;

    public sealed partial class WindowsAppTemplateSelector
    {
        /// <summary>
        /// Template for the non-phone case. Markup sets it together with WindowsPhoneAppTemplate.
        /// </summary>
        public DataTemplate WindowsAppTemplate
        {
            get { return (DataTemplate) GetValue( WindowsAppTemplateProperty ); }
            set { SetValue( WindowsAppTemplateProperty, value ); }
        }

        /// <summary>
        /// Cast to DataTemplate by the provider. Null is accepted as a value.
        /// </summary>
        public DataTemplate WindowsPhoneAppTemplate
        {
            get { return (DataTemplate) GetValue( WindowsPhoneAppTemplateProperty ); }
            set { SetValue( WindowsPhoneAppTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider unboxes this as bool. It is set from markup rather than detected here.
        /// </summary>
        public bool IsWindowsPhoneApp
        {
            get { return (bool) GetValue( IsWindowsPhoneAppProperty ); }
            set { SetValue( IsWindowsPhoneAppProperty, value ); }
        }
    }
}
