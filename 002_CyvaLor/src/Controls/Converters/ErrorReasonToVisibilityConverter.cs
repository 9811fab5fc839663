/*
 * Maps an ErrorReasons value to Visibility so error content is Visible only while a real error is
 * set; Invert swaps Visible and Collapsed.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace CyvaLor.Controls.Converters
{
    using static CyvaLor.Components.QueryResult;
    using Windows.UI.Xaml.Data;

	public sealed partial class ErrorReasonToVisibilityConverter : IValueConverter
	{
		public bool Invert { get; set; }

		/// <summary>
		/// Any error other than None is shown.
		/// </summary>
		public object Convert(object value, System.Type targetType, object parameter, string language)
		{
			// A value of any other type, null included, counts as no error.
			var error = ( value is ErrorReasons ) && ( (ErrorReasons)value != ErrorReasons.None );
			// ^ binds tighter than ?:, so Invert flips the test before Visible or Collapsed is
			// picked.
			return error ^ Invert ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, string language)
		{
			throw new System.NotImplementedException();
		}
	}
}
