using System;
using System.Collections.Generic;
using System.ComponentModel;
using Windows.Foundation;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Input;
using Windows.Storage;
using WelviLia.Controls;
using WelviLia.ViewModels;
using CyvaLor.ViewModels.Examples;
using CyvaLor.ViewModels;
using WelviLia.Controls.Keyboards;

using CyvaLor.Platform;
using Windows.Phone.UI.Input;


namespace WelviLia
{
	/// <summary>
	/// An empty page that can be used on its own or navigated to within a Frame.
	/// </summary>
	public sealed partial class MainPage : Page
	{
        #region Properties / Members

        private static readonly DependencyProperty ShowAutoCompletionsProperty = DependencyProperty.Register(
            "ShowAutoCompletions",
            typeof(bool),
            typeof(MainPage),
            new PropertyMetadata(false));

        /// <summary>
        /// The empty default counts as empty in OnNavigatedTo, so the bar is filled from the last
        /// result if one exists.
        /// </summary>
        private static readonly DependencyProperty QueryTextProperty = DependencyProperty.Register(
            "QueryText",
            typeof(string),
            typeof(MainPage),
            new PropertyMetadata(""));

        /// <summary>
        /// Filled in OnNavigatedTo and consumed in MainPage_Loaded.
        /// </summary>
        private List<string> _arguments = new List<string>();
        /// <summary>
        /// Gets or sets view model.
        /// </summary>
        public MainPageViewModel ViewModel { get; set; }
        /// <summary>
        /// Bindable property ... whether we are showing the AutoCompleteTextBox
        /// </summary>
        public bool ShowAutoCompletions
        {
            get
            {
                return (bool)GetValue(ShowAutoCompletionsProperty);
            }
            set
            {
                SetValue(ShowAutoCompletionsProperty, value);
            }
        }

        /// <summary>
        /// The query text
        /// </summary>
        public string QueryText
        {
            get
            {
                return (string)GetValue(QueryTextProperty);
            }
            set
            {
                SetValue(QueryTextProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the MainPage class.
        /// </summary>
        public MainPage()
		{
			this.InitializeComponent();

            // The cached instance survives navigation, so its fields and QueryText persist, and
            // Loaded and OnNavigatedTo run again on the same object.
            this.NavigationCacheMode = NavigationCacheMode.Required;

            // to fix the delayed navigation problem
			this.ViewModel = (Windows.UI.Xaml.Application.Current as App).MainPageViewModel;

            // Attached once per instance here, because OnNavigatedTo runs on every visit to the
            // cached page and would add them again.
            ViewModel.QueryStarted += ViewModel_QueryStarted;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            AppEnvironment.UpdateQueryBuilderForScaleFactor();
        }

        ~MainPage()
        {
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            var tb = e.OriginalSource as Windows.UI.Xaml.Controls.TextBox;
            if (tb != null)
            {
                // GotFocus and LostFocus route up from any text box inside the page, so the scroll
                // handler is attached only while a text box holds focus.
                tb.TextChanged += TextBox_TextChanged;
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            var tb = e.OriginalSource as Windows.UI.Xaml.Controls.TextBox;
            if (tb != null)
            {
                tb.TextChanged -= TextBox_TextChanged;
                // fix strange wp8.1 requery bug after losing focus
                string t = tb.Text;
                // Writing an empty value before the original makes the second write a real change
                // of the dependency property, not a no-op with the same value.
                tb.SetValue(Windows.UI.Xaml.Controls.TextBox.TextProperty, "");
                tb.SetValue(Windows.UI.Xaml.Controls.TextBox.TextProperty, t);
            }

            base.OnLostFocus(e);
        }

        /// <summary>
        /// Invoked when the Frame is navigated to this page.
        /// </summary>
        /// <param name="e">Event data that can be examined by override implementations.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Attached on every arrival and detached in OnNavigatingFrom, so each handler is
            // registered once while the page is shown.
            HardwareButtons.BackPressed += MainPage_BackPressed;
            InputPane.GetForCurrentView().Showing += MainPage_Showing;
            InputPane.GetForCurrentView().Hiding += MainPage_Hiding;

            // Restores the query bar from the last result on a new navigation or when the bar is
            // empty. On back navigation the cached page keeps the text it had.
            if (e.NavigationMode == Windows.UI.Xaml.Navigation.NavigationMode.New || String.IsNullOrEmpty(QueryText))
            {
                if (this.ViewModel != null && this.ViewModel.QueryResult != null &&
                    !String.IsNullOrWhiteSpace(this.ViewModel.QueryResult.Input)
                    && QueryText != this.ViewModel.QueryResult.Input)
                {
                    QueryText = this.ViewModel.QueryResult.Input;
                }
            }

            AppEnvironment.SetCustomKeyboardBindableSetting();

            if (e.NavigationMode != Windows.UI.Xaml.Navigation.NavigationMode.New)
            {
                // Any entry in the list makes MainPage_Loaded skip switching to the home page, so
                // coming back (or the frame being restored) keeps the page that was showing, and
                // the launch links in the parameter are not run again.
                _arguments.Add("appresume:");
            }
            else if (e.Parameter is Uri)
            {
                Uri u = e.Parameter as Uri;
                // URIs with any other scheme are ignored.
                if (u.Scheme == "welvilia")
                {
                    _arguments.Add(u.AbsoluteUri);
                }
            }
            else if (e.Parameter is string)
            {
                String s = e.Parameter as string;

                // Parameters are space-separated tokens; only those starting with "welvilia:" or
                // "appresume:" are kept and anything else is ignored.
                String[] parameters = s.Split(new char[] { ' ' });

                foreach (String param in parameters)
                {
                    if (param.StartsWith("welvilia:"))
                    {
                        _arguments.Add(param);
                    }
                    else if (param.StartsWith("appresume:"))
                    {
                        _arguments.Add(param);
                    }
                }
            }

            base.OnNavigatedTo(e);
        }

        /// <summary>
        /// Invoked after navigation away has started.
        /// </summary>
        /// <param name="e">
        /// Event data that can be examined by override implementations.
        /// </param>
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            HardwareButtons.BackPressed -= MainPage_BackPressed;

            InputPane.GetForCurrentView().Showing -= MainPage_Showing;
            InputPane.GetForCurrentView().Hiding -= MainPage_Hiding;

            base.OnNavigatingFrom(e);
        }

        private void MainPage_BackPressed(object sender, BackPressedEventArgs e)
        {
            Frame f = Window.Current.Content as Frame;

            // When another page is showing, the press is left unhandled so the default back
            // behaviour applies.
            if (f == null || f.Content != this)
            {
                return;
            }

            // try and go back to the last page otherwise close
            if (!this.ViewModel.GoBack())
            {
                Application.Current.Exit();
            }

            // Marks the press handled so the system does not also navigate back or close the app.
            e.Handled = true;
        }

        /// <summary>
        /// Invoked when this page is fully initialized.
        /// </summary>
        /// <param name="sender">
        /// The Grid serving at the base layout of this page.
        /// </param>
        /// <param name="e">
        /// Event data that can be examined by override implementations.
        /// </param>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Bindings in the XAML, such as ViewModel.CurrentPage and QueryText, resolve against
            // the page itself.
            this.DataContext = this;

            this.ExtendedKeyboardView.Width = this.Width;
            this.ExtendedKeyboardView.Height = this.Height;

            // Deferred until the dispatcher is idle, and the page does not wait for it.
            this.Dispatcher.RunIdleAsync(async delegate
            {
                // show status bar on phone
                
                this.BottomAppBar.Visibility = Windows.UI.Xaml.Visibility.Visible;

                    await Windows.UI.ViewManagement.StatusBar.GetForCurrentView().ShowAsync();
                
            });

            // Only with no launch or resume arguments does the page start at home. Arguments are
            // cleared after use, so each navigation supplies its own.
            if (_arguments.Count == 0)
            {
                this.ViewModel.ChangePage(this.ViewModel.HomePage);
            }
            else
            {
                foreach (String arg in _arguments)
                {
                    if (arg.StartsWith("welvilia:"))
                    {
                        AppEnvironment.HandleProtocolItem(new Uri(arg), this.QueryBar.QueryCommand, this.ViewModel.ExamplesSectionCommand, this.ViewModel.RandomQueryCommand);
                    }
                }

                _arguments.Clear();
            }
        }

        private void MainPage_Showing(Windows.UI.ViewManagement.InputPane sender, InputPaneVisibilityEventArgs args)
        {
            // Restored in MainPage_Hiding, so the app bar stays hidden for as long as the input
            // pane is up.
            this.BottomAppBar.Visibility = Windows.UI.Xaml.Visibility.Collapsed;

            var occRec = args.OccludedRect;

            FrameworkElement control = Windows.UI.Xaml.Input.FocusManager.GetFocusedElement() as FrameworkElement;
            // Without a focused element, or with the custom keyboard off, the system positions the
            // page on its own.
            if (control == null || !AppEnvironment.UseCustomKeyboard)
            {
                return;
            }

            try
            {
                // Tells the input pane that the page positions the focused element itself, so the
                // system does not also shift the page.
                args.EnsuredFocusedElementInView = true;

                this.ExtKeyboardControl.InvalidateMeasure();
                // DesiredSize is read below for placement, so it has to be measured against the
                // occluded size first.
                this.ExtKeyboardControl.Measure(new Size(occRec.Width, occRec.Height));

                this.ExtendedKeyboardView.Width = occRec.Width;
                // Places the extended keyboard directly above the system keyboard. With an
                // occluded top of 400 and a measured height of 80, its top is 320.
                this.ExtendedKeyboardView.SetValue(Windows.UI.Xaml.Controls.Canvas.TopProperty, occRec.Top - this.ExtKeyboardControl.DesiredSize.Height);

                // Grows the occluded area upward by the extended keyboard's height, so the overlap
                // test and the shift below treat both keyboards as one covered area. In the
                // example above, a top of 400 becomes 320.
                occRec.Union(new Rect(0, occRec.Top - this.ExtKeyboardControl.DesiredSize.Height, occRec.Width, this.ExtKeyboardControl.DesiredSize.Height));

                // fade in the on screen keyboard for extended keyoard
                this.ExtendedKeyboardView.Opacity = 1.00;
                this.ExtendedKeyboardView.IsHitTestVisible = true;

                // The tutorial shows until it is tapped, which clears FirstTimeKeyboard.
                if (AppEnvironment.FirstTimeKeyboard)
                {
                    this.KeyboardTutorial.Begin();
                }

                // if there's nothing to translate return
                var origrect = control.GetElementRect();
                Rect overlap = occRec;
                overlap.Intersect(origrect);
                // Rect.Intersect leaves an empty rect when the two do not overlap, meaning the
                // control is already visible and no shift is applied.
                if (overlap.IsEmpty)
                {
                    return;
                }

                // calculate how much to translate query bar up by
                TranslateTransform tf = new TranslateTransform();
                tf.X = 0;

                // Moves the content up by the overlap between the focused control's bottom and the
                // top of the enlarged occluded area, so the control ends just above the extended
                // keyboard. For example, a bottom of 360 and an occluded top of 320 give Y = -40.
                tf.Y = -(origrect.Bottom - occRec.Top);
                this.ContentActual.RenderTransform = tf;
            }
            catch (Exception)
            {
                // Any failure falls back to the system layout: the pane positions the element
                // again, the extended keyboard is hidden and the content shift is removed.
                args.EnsuredFocusedElementInView = false;

                this.ExtendedKeyboardView.Opacity = 0.0;
                this.ExtendedKeyboardView.IsHitTestVisible = false;

                this.ContentActual.RenderTransform = new MatrixTransform();
            }
        }


        private void MainPage_Hiding(Windows.UI.ViewManagement.InputPane sender, InputPaneVisibilityEventArgs args)
        {
            this.BottomAppBar.Visibility = Windows.UI.Xaml.Visibility.Visible;

            if (AppEnvironment.UseCustomKeyboard)
            {
                this.ExtendedKeyboardView.Opacity = 0.0;
                this.ExtendedKeyboardView.IsHitTestVisible = false;

                this.ContentActual.RenderTransform = new MatrixTransform();
            }
        }

        /// <summary>
        /// Event handler invoked after the "Pin Example Category" has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The button serving as the base element of the underlying class.
        /// </param>
        /// <param name="e">
        /// Event data required by all button events.
        /// </param>
        private async void PinExampleSection_Click(object sender, RoutedEventArgs e)
        {
            ExamplePageViewModel examplesPageViewModel = this.ViewModel.CurrentPage as ExamplePageViewModel;

            if (examplesPageViewModel != null)
            {
                await this.ViewModel.AddRemoveExampleSectionPin(examplesPageViewModel.Category, (sender as FrameworkElement).GetElementRect(), Placement.Above);

                // Assigning a different value first makes restoring Category a change from the
                // previous value.
                var temp = examplesPageViewModel.Category;
                examplesPageViewModel.Category = "";
                examplesPageViewModel.Category = temp;
            }
        }

        /// <summary>
        /// Event handler invoked after the "Pin Favorite" has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The button serving as the base element of the underlying class.
        /// </param>
        /// <param name="e">
        /// Event data required by all button events.
        /// </param>
        private async void PinFavorite_Click(object sender, RoutedEventArgs e)
        {
            AppBarButton button = (sender as AppBarButton);

            String input = null;

            if (button != null)
            {
                input = button.Tag as String;
            }

            if (input != null)
            {
                await this.ViewModel.AddRemoveQueryPin(input, (sender as FrameworkElement).GetElementRect(), Placement.Above);
            }
        }

        /// <summary>
        /// Event handler invoked after the "Pin Query" has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The button serving as the base element of the underlying class.
        /// </param>
        /// <param name="e">
        /// Event data required by all button events.
        /// </param>
        private async void PinQuery_Click(object sender, RoutedEventArgs e)
        {
            AppBarButton button = (sender as AppBarButton);
            String temp;

            String input = null;

            if (button != null)
            {
                input = button.Tag as String;
            }

            if (input != null)
            {
                // pin it!
                await this.ViewModel.AddRemoveQueryPin(input, (sender as FrameworkElement).GetElementRect(), Placement.Above);

                // The same reset on InputText also rewrites QueryText through
                // ViewModel_PropertyChanged, and the pin and favorite buttons take QueryText as
                // their Tag.
                temp = this.ViewModel.InputText;
                this.ViewModel.InputText = "";
                this.ViewModel.InputText = temp;
            }
        }

        /// <summary>
        /// Event handler invoked after an application view has been changed.
        /// </summary>
        /// <param name="sender">
        /// The base page serving as the entire container for the current view.
        /// </param>
        /// <param name="e">
        /// Event data required so all application views can be handled and adjusted dynamically.
        /// </param>
        private void MainPage_SizeChanged(object sender, Windows.UI.Xaml.SizeChangedEventArgs e)
        {
            double windowWidth = Windows.UI.Xaml.Window.Current.Bounds.Width;
            // Only landscape forces the app bar visible; portrait leaves its current state.
            if (windowWidth > Window.Current.Bounds.Height)
            {
                this.BottomAppBar.Visibility = Windows.UI.Xaml.Visibility.Visible;
            }

            AppEnvironment.UpdateQueryBuilderForScaleFactor();
        }

        /// <summary>
        /// Occurs when a new query is started from the main page view model.
        /// </summary>
        /// <param name="sender">
        /// The object that invokes the public ViewModel's QueryStarted handler.
        /// </param>
        /// <param name="e">
        /// Event data basically containing nothing.
        /// </param>
        private void ViewModel_QueryStarted(Object sender, EventArgs e)
        {
            ShowAutoCompletions = false;
            // Taking focus away from the text box ends editing, which also runs the text box
            // branch of OnLostFocus.
            this.Focus(FocusState.Programmatic);
            InputPane.GetForCurrentView().TryHide();
        }

        /// <summary>
        /// Occurs when the PropertyChanged event is invoked because a property of the view model has changed.
        /// </summary>
        /// <param name="sender">
        /// The object that invokes the PropertyChanged event.
        /// </param>
        /// <param name="e">
        /// Event data containing basic information about the argument that prompted the PropertyChanged call.
        /// </param>
        private void ViewModel_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InputText")
            {
                QueryText = this.ViewModel.InputText;
            }
        }

        /// <summary>
        /// Occurs when the FavoriteQueryButton has been clicked, allowing for the input query to be added to the favorite pages.
        /// </summary>
        /// <param name="sender">
        /// The button that is used to add a query to the favorites.
        /// </param>
        /// <param name="e">
        /// Event data common with all button events.
        /// </param>
        private void FavoriteQuery_Click(Object sender, RoutedEventArgs e)
        {
            AppBarButton button = (sender as AppBarButton);

            String input = null;

            if (button != null)
            {
                input = button.Tag as String;
            }

            if (input != null)
            {
                this.ViewModel.AddRemoveFavoriteQuery(input);
            }

            // Runs even when nothing was toggled, so the query text is re-set after every click.
            var temp = this.ViewModel.InputText;
            this.ViewModel.InputText = "";
            this.ViewModel.InputText = temp;
        }

        /// <summary>
        /// Occurs when the user invokes a command to remove all favorites.
        /// </summary>
        /// <param name="command">
        /// The command used to invoke the ClearFavorites method in the Favorites View Model.
        /// </param>
        private void ConfirmDeleteFavoritesCommand(IUICommand command)
        {
            this.ViewModel.FavoritesPage.ClearFavorites();
        }

        /// <summary>
        /// Occurs when the user wants to delete their favorites.
        /// </summary>
        /// <param name="sender">
        /// The command button that is used to remove the favorites.
        /// </param>
        /// <param name="e">
        /// Event data common with all button events.
        /// </param>
        private async void DeleteFavorites_Click(object sender, RoutedEventArgs e)
        {
            MessageDialog md =
                new MessageDialog("You are about to delete all of your favorites.");

            // Favorites are cleared only from this command's handler.
            md.Commands.Add(new UICommand("delete", new UICommandInvokedHandler(ConfirmDeleteFavoritesCommand)));

            md.Commands.Add(new UICommand("cancel", (command) =>
            { })
            );

            // The indexes follow the order the commands were added: 0 is "delete" and 1 is
            // "cancel".
            md.CancelCommandIndex = 1;

            md.DefaultCommandIndex = 0;

            await md.ShowAsync();
        }

        /// <summary>
        /// Occurs when the user invokes a command to remove all history.
        /// </summary>
        /// <param name="command">
        /// The command used to invoke the ClearHistory method in the Query History View Model.
        /// </param>
        private void ConfirmDeleteHistoryCommand(IUICommand command)
        {
            this.ViewModel.HistoryPage.ClearHistory();
        }

        /// <summary>
        /// Occurs when the user wants to delete their history.
        /// </summary>
        /// <param name="sender">
        /// The command button that is used to remove the history.
        /// </param>
        /// <param name="e">
        /// Event data common with all button events.
        /// </param>
        private async void DeleteHistory_Click(object sender, RoutedEventArgs e)
        {
            MessageDialog md =
                new MessageDialog("You are about to delete all of your history.");

            // History is cleared only from this command's handler.
            md.Commands.Add(new UICommand("delete", new UICommandInvokedHandler(ConfirmDeleteHistoryCommand)));

            md.Commands.Add(new UICommand("cancel", (command) =>
            { })
            );

            md.CancelCommandIndex = 1;

            md.DefaultCommandIndex = 0;

            await md.ShowAsync();
        }

        private void FirstTimeAnimation_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            this.KeyboardTutorial.Visibility = Visibility.Collapsed;
            AppEnvironment.FirstTimeKeyboard = false;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var tb = sender as Windows.UI.Xaml.Controls.TextBox;
            // The caret must be past the first character, since the rect of the character before
            // it is read.
            if (tb != null && tb.SelectionStart > 0)
            {
                var newpos = tb.GetRectFromCharacterIndex(tb.SelectionStart - 1, true);

                ScrollViewer sv = Utility.FindVisualChild<ScrollViewer>(tb);
                // Scrolls only when that character's right edge lies past the visible area. For
                // example, an offset of 100 and a viewport of 200 scroll for an edge at 320 but
                // not at 250.
                if (sv != null && sv.HorizontalOffset + sv.ViewportWidth < newpos.Right)
                {
                    sv.ChangeView(newpos.Right, null, null);
                }
            }

        }
    }
}
