using System.Windows.Input;

namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml;

	public partial class PodView
	{
		/// <summary>
		/// The type-info provider defines only a getter for this property, so markup can read it
		/// through the provider but has no provider setter to call.
		/// </summary>
		public ICommand UrlCommand {
			get { return (ICommand)GetValue( UrlCommandProperty ); }
			set { SetValue( UrlCommandProperty, value ); }
		}

		/// <summary>
		/// The provider unboxes this as bool.
		/// </summary>
		public bool ShowImageMap {
			get { return (bool)GetValue( ShowImageMapProperty ); }
			set { SetValue( ShowImageMapProperty, value ); }
		}
	}
}
