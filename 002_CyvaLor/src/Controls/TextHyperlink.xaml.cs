/*
 * User control that re-raises its hyperlink button's click as its own Click event, passing on the
 * original sender and arguments.
 */
namespace CyvaLor.Controls
{
    using Windows.UI.Xaml ;
    using Windows.UI.Xaml.Controls ;

    public sealed partial class TextHyperlink : UserControl
    {
        public event RoutedEventHandler Click ;

        public TextHyperlink( )
        {
            this.InitializeComponent( );
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            // With no handler attached, the click is ignored.
            if ( this.Click != null )
                this.Click( sender, e ) ;
        }
    }
}
