namespace WelviLia.Controls
{
    using Windows.ApplicationModel.Resources.Core;
    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Input;
    using CyvaLor.Core;

    using System.Windows.Input;

    /// <summary>
    /// User control to enter and submit queries.
    /// </summary>
    public sealed partial class QueryBar : UserControl
    {
        #region Property Registrations
        /// <summary>
        /// Static command property for query execution.
        /// </summary>
        private static readonly DependencyProperty QueryCommandProperty =
            DependencyProperty.Register("QueryCommand", typeof(ICommand),
            typeof(QueryBar), new PropertyMetadata(null));

        /// <summary>
        /// Static command property for favorites execution.
        /// </summary>
        private static readonly DependencyProperty FavoritesCommandProperty =
            DependencyProperty.Register("FavoritesCommand", typeof(ICommand),
            typeof(QueryBar), new PropertyMetadata(null));

        /// <summary>
        /// Static query information property.
        /// </summary>
        private static readonly DependencyProperty QueryInformationProperty =
            DependencyProperty.Register("QueryInformation", typeof(object),
            typeof(QueryBar), new PropertyMetadata(null));

        /// <summary>
        /// Static property defining whether the query bar is read-only.
        /// </summary>
        private static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool),
            typeof(QueryBar), new PropertyMetadata(false));

        /// <summary>
        /// Static property defining whether text prediction is enabled.
        /// </summary>
        private static readonly DependencyProperty IsTextPredictionEnabledProperty =
            DependencyProperty.Register("IsTextPredictionEnabled", typeof(bool),
            typeof(QueryBar), new PropertyMetadata(false));

        /// <summary>
        /// Static property defining whether the equals button is shown.
        /// </summary>
        private static readonly DependencyProperty ShowEqualsProperty =
            DependencyProperty.Register("ShowEquals", typeof(bool),
            typeof(QueryBar), new PropertyMetadata(true));

        /// <summary>
        /// Static property defining whether the logo is shown.
        /// </summary>
        private static readonly DependencyProperty ShowLogoProperty =
            DependencyProperty.Register("ShowLogo", typeof(bool),
            typeof(QueryBar), new PropertyMetadata(false));

        /// <summary>
        /// Static query text property.
        /// </summary>
        private static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string),
            typeof(QueryBar), new PropertyMetadata(null));
        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Initializes a new instance of the QueryBar class.
        /// </summary>
        public QueryBar()
        {
            this.InitializeComponent();

            // The Phone visual state is set once, right after the XAML is loaded, because
            // GoToState needs the template's states to exist; it is not reapplied later.
            if (Globals.IsWindowsPhoneApp)
                VisualStateManager.GoToState(this, "Phone", false);
        }

        /// <summary>
        /// Sets the focus on the query bar equals button.
        /// </summary>
        public void SetFocus()
        {
            // Focus goes to the equals button rather than the text box, which on a phone keeps the
            // on-screen keyboard from opening.
            this.QueryEquals.Focus(FocusState.Programmatic);
        }
        #endregion

        #region Public Properties and Methods
        /// <summary>
        /// Gets or sets the command to execute when the equals button or the Enter key is pressed.
        /// </summary>
        public ICommand QueryCommand
        {
            get { return (ICommand)GetValue(QueryCommandProperty); }
            set { SetValue(QueryCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command to execute when adding favorites.
        /// </summary>
        public ICommand FavoritesCommand
        {
            get { return (ICommand)GetValue(FavoritesCommandProperty); }
            set { SetValue(FavoritesCommandProperty, value); }
        }

        /// <summary>
        /// Any object may be given; it is only held for the XAML to bind to, and the default is
        /// null.
        /// </summary>
        public object QueryInformation
        {
            get { return GetValue(QueryInformationProperty); }
            set { SetValue(QueryInformationProperty, value); }
        }

        /// <summary>
        /// Default is false, so the text can be edited unless this is set.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Default is false, so text prediction stays off unless this is set.
        /// </summary>
        public bool IsTextPredictionEnabled
        {
            get { return (bool)GetValue(IsTextPredictionEnabledProperty); }
            set { SetValue(IsTextPredictionEnabledProperty, value); }
        }

        /// <summary>
        /// Default is true, so the equals button shows unless this is cleared.
        /// </summary>
        public bool ShowEquals
        {
            get { return (bool)GetValue(ShowEqualsProperty); }
            set { SetValue(ShowEqualsProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether the logo is shown.
        /// </summary>
        public bool ShowLogo
        {
            get { return (bool)GetValue(ShowLogoProperty); }
            set { SetValue(ShowLogoProperty, value); }
        }

        /// <summary>
        /// Gets or sets the query text.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion

        #region Private Event Handlers and Methods
        /// <summary>
        /// Handles the KeyDown event on the query textbox.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void QueryBox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            // A held Enter key produces repeats with a RepeatCount above zero; only the first
            // press runs the query, so holding the key does not submit it again and again.
            if (e.Key == Windows.System.VirtualKey.Enter)
                if (e.KeyStatus.RepeatCount == 0)
                    this.ExecuteQueryCommand();
        }

        /// <summary>
        /// Command-like event firer used by query activation mechanism.
        /// </summary>
        private void ExecuteQueryCommand()
        {
            // The text is read from the box itself, not from Text, so it is the current content
            // even if no binding has updated yet.
            this.ExecuteQueryCommand(this.QueryBox.Text);
        }

        /// <summary>
        /// Command-like event firer used by query activation mechanism.
        /// </summary>
        /// <param name="query">The text needing a query.</param>
        private void ExecuteQueryCommand(string query)
        {
            // With no command bound, submitting does nothing. CanExecute is not checked, so the
            // command must handle a call it cannot serve, including empty text.
            if (this.QueryCommand != null)
                this.QueryCommand.Execute(query);
        }

        /// <summary>
        /// Command-like event firer used by favorites activation mechanism.
        /// </summary>
        private void ExecuteFavoritesCommand()
        {
            this.ExecuteFavoritesCommand(this.QueryBox.Text);
        }

        /// <summary>
        /// Command-like event firer used by favorites activation mechanism.
        /// </summary>
        /// <param name="query">The query to store as a favorite.</param>
        private void ExecuteFavoritesCommand(string query)
        {
            // As with the query command, a null command is a no-op and CanExecute is not
            // consulted.
            if (this.FavoritesCommand != null)
                this.FavoritesCommand.Execute(query);
        }

        /// <summary>
        /// Handles the Click event on the favorites button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void AddToFavorites_Click(object sender, RoutedEventArgs e)
        {
            // An empty string still passes this check, so an empty query can be sent as a
            // favourite; only null is kept out.
            if (this.QueryBox.Text != null)
                this.ExecuteFavoritesCommand();
        }

        /// <summary>
        /// Handles the Click event on question/information button.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void InfoPopup_Click(object sender, RoutedEventArgs e)
        {
            // Opening only when closed means a second tap leaves the popup as it is and does not
            // toggle it shut.
            if (!this.InfoPopup.IsOpen)
                this.InfoPopup.IsOpen = true;
        }

        /// <summary>
        /// Handles the GotFocus event on the query textbox.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void QueryBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all on focus on the phone lets the user overwrite the last query with the
            // first keystroke.
            if (Globals.IsWindowsPhoneApp)
                this.QueryBox.SelectAll();
        }

        /// <summary>
        /// Handles the TextChanged event on the query textbox.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The arguments of the associated event.</param>
        private void QueryBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This pushes the box's text out to Text on each keystroke, so bindings on Text see
            // every change. Nothing shown copies Text back into the box, so setting Text from
            // outside does not change what is displayed.
            SetValue(TextProperty, this.QueryBox.Text);
        }
        #endregion
    }
}
