/*
 * Text input for a formula variable assumption. On each key release it copies the text into the
 * DataContext view model's Input, and Enter also runs the bound Command.
 */
namespace CyvaLor.Controls.View.Assumptions
{
    using System.Windows.Input ;

    using Windows.System ;
    using Windows.UI.Xaml ;
    using Windows.UI.Xaml.Controls ;
    using Windows.UI.Xaml.Input ;

    using CyvaLor.ViewModels.Assumptions ;

    public sealed partial class FormulaVariableAssumptionView: UserControl
    {
        /// <summary>
        /// Registered as a dependency property so Command can be bound from XAML; its default is
        /// null.
        /// </summary>
        private static DependencyProperty CommandProperty = DependencyProperty.Register(
                "Command"
              , typeof( ICommand )
              , typeof( FormulaVariableAssumptionView )
              , new PropertyMetadata( null ) ) ;

        public ICommand Command
        {
            get
            {
                return ( ICommand )this.GetValue( CommandProperty ) ;
            }

            set
            {
                this.SetValue( CommandProperty, value ) ;
            }
        }

        public FormulaVariableAssumptionView( )
        {
            this.InitializeComponent( ) ;
        }

        private void InputBoxAssumption_KeyUp(object sender, KeyRoutedEventArgs e)
        {
            ( this.DataContext as FormulaVariableInputViewModel ).Input = this.InputBoxAssumption.Text;

            // Only Enter is marked handled, so other keys keep routing. The view model's Input is
            // updated before the command runs, even for Enter.
            var handled = e.Key == VirtualKey.Enter;

            e.Handled = handled;

            if ( handled )
                this.Command.Execute( null );
        }
    }
}
