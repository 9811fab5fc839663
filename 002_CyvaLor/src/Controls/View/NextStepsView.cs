/*
 * UserControl that receives three commands for feedback, rating and sharing, two show flags and an
 * inner padding from its host through dependency properties. The commands stay null until the host
 * sets or binds them, both flags start true, and the padding starts at zero on every side. The
 * control itself only loads its markup and holds these values.
 */
using System.Windows.Input;
using Windows.UI.Xaml;

namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml.Controls;

	public sealed partial class NextStepsView : UserControl
	{
		public ICommand FeedbackCommand
		{
			get { return (ICommand) GetValue( FeedbackCommandProperty ); }
			set { SetValue( FeedbackCommandProperty, value ); }
		}

		public ICommand RateAppCommand
		{
			get { return (ICommand) GetValue( RateAppCommandProperty ); }
			set { SetValue( RateAppCommandProperty, value ); }
		}

		public ICommand ShareCommand
		{
			get { return (ICommand) GetValue( ShareCommandProperty ); }
			set { SetValue( ShareCommandProperty, value ); }
		}

		public bool ShowNextStepsHeader
		{
			get { return (bool) GetValue( ShowNextStepsHeaderProperty ); }
			set { SetValue( ShowNextStepsHeaderProperty, value ); }
		}

		public bool ShowAdditionalCommands
		{
			get { return (bool) GetValue( ShowAdditionalCommandsProperty ); }
			set { SetValue( ShowAdditionalCommandsProperty, value ); }
		}

		public Thickness InternalPadding {
			get { return (Thickness)GetValue(InternalPaddingProperty); }
			set { SetValue(InternalPaddingProperty, value); }
		}

		/// <summary>
		/// Each name passed to Register must match its wrapper property, because XAML sets and
		/// binds properties by that name.
		/// </summary>
		static DependencyProperty FeedbackCommandProperty =
			DependencyProperty.Register( "FeedbackCommand", typeof( ICommand ), typeof( NextStepsView ), new PropertyMetadata( null ) );
		static DependencyProperty RateAppCommandProperty =
			DependencyProperty.Register( "RateAppCommand", typeof( ICommand ), typeof( NextStepsView ), new PropertyMetadata( null ) );
		static DependencyProperty ShareCommandProperty =
			DependencyProperty.Register( "ShareCommand", typeof( ICommand ), typeof( NextStepsView ), new PropertyMetadata( null ) );
		/// <summary>
		/// Both show flags default to true, so they read true unless the host sets them false.
		/// </summary>
		static DependencyProperty ShowNextStepsHeaderProperty =
			DependencyProperty.Register( "ShowNextStepsHeader", typeof( bool ), typeof( NextStepsView ), new PropertyMetadata( true ) );
		static DependencyProperty ShowAdditionalCommandsProperty =
			DependencyProperty.Register( "ShowAdditionalCommands", typeof( bool ), typeof( NextStepsView ), new PropertyMetadata( true ) );
		/// <summary>
		/// Thickness(0) means zero on all four sides; being a struct, the shared default cannot be
		/// changed through one control and seen in another.
		/// </summary>
		static DependencyProperty InternalPaddingProperty =
			DependencyProperty.Register( "InternalPadding", typeof( Thickness ), typeof( NextStepsView ), new PropertyMetadata( new Thickness( 0 ) ) );

		public NextStepsView() {
			// InitializeComponent has to run before any element named in the markup is used.
			this.InitializeComponent();
		}
	}
}
