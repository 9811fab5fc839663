/*
 * Converts a query into favorite menu text or a star icon by asking the app's main page view model
 * whether the query is a favorite. Label chooses text over icon and Lowercase chooses the casing.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace WelviLia.Converters
{
    internal class InputToFavoriteConverter : IValueConverter
    {
        public bool Label { get; set; }
        public bool Lowercase { get; set; }

        /// <summary>
        /// The defaults give capitalized text labels unless XAML sets the properties.
        /// </summary>
        public InputToFavoriteConverter()
        {
            Label = true;
            Lowercase = false;
        }

        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var favoriteText = Lowercase ? "favorite" : "Favorite";
            var unfavoriteText = Lowercase ? "unfavorite" : "Unfavorite";
            
            // When the current application is not App or has no MainPageViewModel yet, the
            // not-favorite state is shown.
            if (!(Application.Current is App) || ((App)Application.Current).MainPageViewModel == null)
                return Label ? (object)favoriteText : new SymbolIcon(Symbol.OutlineStar);

            var vm = ((App)Application.Current).MainPageViewModel;
            if (Label)
            {
                if (!(value is string)) return favoriteText;
                // With Lowercase set and a favorite query, this returns "unfavorite".
                return vm.FavoritesPage.IsFavoriteQuery(value as string) ? unfavoriteText : favoriteText;
            }

            if (!(value is string)) return new SymbolIcon(Symbol.OutlineStar);
            return vm.FavoritesPage.IsFavoriteQuery(value as string)
                ? new SymbolIcon(Symbol.SolidStar)
                : new SymbolIcon(Symbol.OutlineStar);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException();
        }
    }
}
