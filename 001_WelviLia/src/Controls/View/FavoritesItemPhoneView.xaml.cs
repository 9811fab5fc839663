/*
 * Code-behind for a favorites list entry on phone. It reads the entry as a HistoryItem from
 * DataContext and passes its Query string to commands bound from outside. A tap sends the query to
 * InputCommand, a hold opens the attached flyout, and the flyout's delete item sends the query to
 * DeleteCommand.
 */
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using CyvaLor.History;

namespace WelviLia.Controls.View
{
    public sealed partial class FavoritesItemPhoneView
    {
        /// <summary>
        /// Both command properties default to null, so the handlers below do nothing until a
        /// command is bound.
        /// </summary>
        public static DependencyProperty InputCommandProperty = DependencyProperty.Register("InputCommand",
            typeof(ICommand), typeof(FavoritesItemPhoneView), new PropertyMetadata(null));
        public static DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand",
            typeof(ICommand), typeof(FavoritesItemPhoneView), new PropertyMetadata(null));

        public ICommand InputCommand
        {
            get { return (ICommand)GetValue(InputCommandProperty); }
            set { SetValue(InputCommandProperty, value); }
        }

        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        private void FavoritesItemPhoneView_Holding(object sender, HoldingRoutedEventArgs e)
        {
            // Shows the flyout attached in XAML to the element that raised the event.
            FlyoutBase.ShowAttachedFlyout(sender as FrameworkElement);
        }

        /// <summary>
        /// A tap runs the entry's query through InputCommand.
        /// </summary>
        private void FavoritesItemPhoneView_Tapped(object sender, TappedRoutedEventArgs e)
        {
            var favoriteItem = DataContext as HistoryItem;
            if (InputCommand != null && favoriteItem != null)
                InputCommand.Execute(favoriteItem.Query);
        }

        private void SelectToDeleteFavorite_Click(object sender, RoutedEventArgs e)
        {
            // Passes the query string rather than the HistoryItem, so the delete command
            // identifies the favorite by its text.
            var favoriteItem = DataContext as HistoryItem;
            if (DeleteCommand != null && favoriteItem != null)
                DeleteCommand.Execute(favoriteItem.Query);
        }

        public FavoritesItemPhoneView()
        {
            InitializeComponent();
        }
    }
}
