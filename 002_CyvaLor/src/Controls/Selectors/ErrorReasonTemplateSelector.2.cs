namespace CyvaLor.Controls.Selectors
{
    using Client;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Navigation;
    using Windows.UI.Xaml.Media.Animation;

    public sealed partial class ErrorReasonTemplateSelector
    {
        /// <summary>
        /// The provider casts each of the three templates to DataTemplate. Null is accepted.
        /// </summary>
        public DataTemplate ServerNotFoundTemplate
        {
            get { return (DataTemplate) GetValue( ServerNotFoundTemplateProperty ); }
            set { SetValue( ServerNotFoundTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate ServerNotRespondingTemplate
        {
            get { return (DataTemplate) GetValue( ServerNotRespondingTemplateProperty ); }
            set { SetValue( ServerNotRespondingTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate ServerCouldNotInterpretTemplate
        {
            get { return (DataTemplate) GetValue( ServerCouldNotInterpretTemplateProperty ); }
            set { SetValue( ServerCouldNotInterpretTemplateProperty, value ); }
        }
    }
}
