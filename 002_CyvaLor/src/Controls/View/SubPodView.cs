/*
 * Sub-pod view holding one ShowImageMap flag as a dependency property that defaults to true; its
 * constructor only loads the markup.
 */
using CyvaLor.Controls.View;

namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml;

	public sealed partial class SubPodView
	{
		public bool ShowImageMap {
			get { return (bool)GetValue( ShowImageMapProperty ); }
			set { SetValue( ShowImageMapProperty, value ); }
		}

		static DependencyProperty ShowImageMapProperty =
			DependencyProperty.Register( "ShowImageMap", typeof( bool ), typeof( SubPodView ), new PropertyMetadata( true ) );

		public SubPodView() {
			this.InitializeComponent();
		}
	}
}
