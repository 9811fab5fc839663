using System.Windows.Input;
using Windows.UI.Xaml;

namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml.Controls;

	public sealed partial class NextStepsView : UserControl
	{
		/// <summary>
		/// The provider casts the value to ICommand, so a bound object must implement that
		/// interface or the set throws.
		/// </summary>
		public ICommand FeedbackCommand
		{
			get { return (ICommand) GetValue( FeedbackCommandProperty ); }
			set { SetValue( FeedbackCommandProperty, value ); }
		}

		/// <summary>
		/// Cast to ICommand by the provider. Null is accepted.
		/// </summary>
		public ICommand RateAppCommand
		{
			get { return (ICommand) GetValue( RateAppCommandProperty ); }
			set { SetValue( RateAppCommandProperty, value ); }
		}

		/// <summary>
		/// Cast to ICommand by the provider. Null is accepted.
		/// </summary>
		public ICommand ShareCommand
		{
			get { return (ICommand) GetValue( ShareCommandProperty ); }
			set { SetValue( ShareCommandProperty, value ); }
		}

		/// <summary>
		/// The provider unboxes this as bool.
		/// </summary>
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

		/// <summary>
		/// The provider unboxes this as Thickness.
		/// </summary>
		public Thickness InternalPadding {
			get { return (Thickness)GetValue(InternalPaddingProperty); }
			set { SetValue(InternalPaddingProperty, value); }
		}
	}
}
