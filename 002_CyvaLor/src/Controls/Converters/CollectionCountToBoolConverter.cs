/*
 * Turns a bound collection into a bool that is true when it holds at least one item; Invert flips
 * the result.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace CyvaLor.Controls.Converters {
	using System.Collections;

	public sealed partial class CollectionCountToBoolConverter : IValueConverter
	{
		public bool Invert { get; set; }

		public object Convert(object value, System.Type targetType, object parameter, string language)
		{
			var list = value as ICollection;
			// A value that is not an ICollection, null included, counts as empty, so the result is
			// then false unless Invert is set.
			return ( ( list != null ) && ( list.Count > 0 ) ) ^ Invert;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, string language)
		{
			throw new System.NotImplementedException();
		}
	}
}
