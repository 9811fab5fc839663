namespace CyvaLor.Controls.Selectors
{
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml;

    public sealed partial class QueryInformationSelector
    {
        /// <summary>
        /// Every template in this selector is cast to DataTemplate by the provider, so null is
        /// accepted and any other type throws.
        /// </summary>
        public DataTemplate LanguageMessageTemplate
        {
            get { return (DataTemplate) GetValue( LanguageMessageTemplateProperty ); }
            set { SetValue( LanguageMessageTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate ReinterpretTemplate
        {
            get { return (DataTemplate) GetValue( ReinterpretTemplateProperty ); }
            set { SetValue( ReinterpretTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate SpellcheckTemplate
        {
            get { return (DataTemplate) GetValue( SpellcheckTemplateProperty ); }
            set { SetValue( SpellcheckTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate TranslateTemplate
        {
            get { return (DataTemplate) GetValue( TranslateTemplateProperty ); }
            set { SetValue( TranslateTemplateProperty, value ); }
        }

        /// <summary>
        /// The provider casts this to DataTemplate.
        /// </summary>
        public DataTemplate DelimitersTemplate
        {
            get { return (DataTemplate) GetValue( DelimitersTemplateProperty ); }
            set { SetValue( DelimitersTemplateProperty, value ); }
        }
		/// <summary>
		/// The provider casts this to DataTemplate.
		/// </summary>
		public DataTemplate TipTemplate {
			get { return (DataTemplate)GetValue( TipTemplateProperty ); }
			set { SetValue( TipTemplateProperty, value ); }
		}
		/// <summary>
		/// The provider casts this to DataTemplate.
		/// </summary>
		public DataTemplate DidYouMeanTemplate {
			get { return (DataTemplate)GetValue( DidYouMeanTemplateProperty ); }
			set { SetValue( DidYouMeanTemplateProperty, value ); }
		}
	}
}
