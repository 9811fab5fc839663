using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;
using CyvaLor.Animations;

namespace CyvaLor.Controls.Converters {
	using Windows.UI.Xaml.Data;

	public sealed partial class CollectionCountToBoolConverter : IValueConverter
	{
		/// <summary>
		/// The provider unboxes this as bool. Each converter instance keeps its own value.
		/// </summary>
		public bool Invert
		{
			get { return (bool)GetValue(InvertProperty); }
			set { SetValue(InvertProperty, value); }
		}
	}
}
