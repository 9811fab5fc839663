/*
 * Page view whose ExampleTemplate holds a DataTemplate, null by default, that XAML can set or
 * bind.
 */
namespace CyvaLor.Controls.View.Examples {
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;

    public sealed partial class ExamplePageView
    {
        public DataTemplate ExampleTemplate
        {
            get { return (DataTemplate) GetValue( ExampleTemplateProperty ); }
            set { SetValue( ExampleTemplateProperty, value ); }
        }

        /// <summary>
        /// The name passed to Register must stay equal to the wrapper's name, since XAML sets and
        /// binds by that name.
        /// </summary>
        static DependencyProperty ExampleTemplateProperty =
            DependencyProperty.Register( "ExampleTemplate", typeof( DataTemplate ), typeof( ExamplePageView ), new PropertyMetadata( null ) );

        public ExamplePageView()
        {
            this.InitializeComponent();
        }
    }
}
