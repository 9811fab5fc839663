/*
 * View with a single ShowImageMap flag kept as a dependency property that reads true until XAML or
 * a binding sets it false.
 */
namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;

	public sealed partial class ImageMapView
	{
		public bool ShowImageMap {
			get { return (bool)GetValue( ShowImageMapProperty ); }
			set { SetValue( ShowImageMapProperty, value ); }
		}

		static DependencyProperty ShowImageMapProperty =
			DependencyProperty.Register( "ShowImageMap", typeof( bool ), typeof( ImageMapView ), new PropertyMetadata( true ) );

		public ImageMapView() {
			this.InitializeComponent();
		}
	}
}
