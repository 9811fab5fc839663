using Windows.UI.Xaml.Data;
using Windows.UI.Xaml;

namespace CyvaLor.Controls.Converters
{
	public sealed partial class StringToVisibilityConverter : IValueConverter
	{
		/// <summary>
		/// The provider unboxes this as bool. Each converter instance holds its own setting.
		/// </summary>
		public bool Invert
		{
			get { return (bool)GetValue(InvertProperty); }
			set { SetValue(InvertProperty, value); }
		}
	}
}
