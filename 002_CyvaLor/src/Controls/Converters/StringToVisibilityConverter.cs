/*
 * Shows bound text only when it is a non-empty string; Invert reverses the choice.
 */
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml;

namespace CyvaLor.Controls.Converters
{
	public sealed partial class StringToVisibilityConverter : IValueConverter
	{
		public bool Invert { get; set; }

		public object Convert(object value, System.Type targetType, object parameter, string language)
		{
			// Non-string values become null through as and count as empty; whitespace-only text
			// counts as non-empty and stays Visible.
			return !string.IsNullOrEmpty(value as string) ^ Invert ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, string language)
		{
			throw new System.NotImplementedException();
		}
	}
}
