/*
 * View that builds its own UrlCommand at construction, running a string parameter as a URI through
 * the system launcher, next to a ShowImageMap flag that defaults to true.
 */
using System;
using System.Windows.Input;
using Windows.System;
using CyvaLor.Core;

namespace CyvaLor.Controls.View {
	using Windows.UI.Xaml;

	public partial class PodView
	{
		public ICommand UrlCommand {
			get { return (ICommand)GetValue( UrlCommandProperty ); }
			set { SetValue( UrlCommandProperty, value ); }
		}

		public bool ShowImageMap {
			get { return (bool)GetValue( ShowImageMapProperty ); }
			set { SetValue( ShowImageMapProperty, value ); }
		}

		static DependencyProperty UrlCommandProperty =
			DependencyProperty.Register( "UrlCommand", typeof( ICommand ), typeof( PodView ), new PropertyMetadata( null ) );
		static DependencyProperty ShowImageMapProperty =
			DependencyProperty.Register( "ShowImageMap", typeof( bool ), typeof( PodView ), new PropertyMetadata( true ) );

		/// <summary>
		/// A host that later sets or binds UrlCommand replaces the command built here.
		/// </summary>
		public PodView() {
			this.InitializeComponent();
			// The pod's links open outside the app.
			UrlCommand = new RelayCommand<string>( url => { var launch = Launcher.LaunchUriAsync( new Uri( url ) ); } );
		}
	}
}
