/*
 * Shows the stored units choice, magnification and custom-keyboard flag from QueryBuilder.Instance
 * and AppEnvironment in the page's controls, then writes user changes back and saves preferences.
 * The hasLoaded flag is set in the Loaded handler, so the units and slider handlers do nothing
 * while the constructor fills in the controls. The hardware back button navigates the frame back
 * while this page is the navigation target.
 */
using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.Phone.UI.Input;
using CyvaLor.WebCore;
using Windows.UI.ViewManagement;

namespace WelviLia.Pages
{
    public sealed partial class SettingsPage : Page
    {
        bool hasLoaded = false;

        public SettingsPage()
        {
            this.InitializeComponent();
            this.DataContext = (Application.Current as App).MainPageViewModel;

            string selection = QueryBuilder.Instance.Units;

            // Null or empty selects index 0, "metric" 1 and "nonmetric" 2; any other string leaves
            // the dropdown's selection unchanged.
            if(selection == null || selection == "")
                unitsDropdown.SelectedIndex = 0;
            else if (selection == "metric")
                unitsDropdown.SelectedIndex = 1;
            else if (selection == "nonmetric")
                unitsDropdown.SelectedIndex = 2;

            // A magnification with no value shows as 1 on the slider.
            fontSize.Value = QueryBuilder.Instance.Magnification.GetValueOrDefault(1);
            keyboardEnabled.IsOn = AppEnvironment.UseCustomKeyboard;
        }

        #region Frame events

        protected override void OnNavigatedTo(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            // Subscribed only while navigated to, and removed in OnNavigatedFrom so a page left in
            // the back stack stops handling presses.
            HardwareButtons.BackPressed += SettingsPage_BackPressed;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(Windows.UI.Xaml.Navigation.NavigationEventArgs e)
        {
            HardwareButtons.BackPressed -= SettingsPage_BackPressed;
            base.OnNavigatedFrom(e);
        }

        private void SettingsPage_Loaded(object sender, RoutedEventArgs e)
        {
            hasLoaded = true;
            // The Resuming subscription is tied to Loaded and Unloaded, so it only exists while
            // the page is in the visual tree.
            Windows.UI.Xaml.Application.Current.Resuming += App_Resuming;
        }

        private void SettingsPage_Unloaded(object sender, RoutedEventArgs e)
        {
            Windows.UI.Xaml.Application.Current.Resuming -= App_Resuming;
        }

        private void App_Resuming(object sender, object e)
        {
            // Re-adds the back handler after the app resumes while this page is loaded, once.
            HardwareButtons.BackPressed -= SettingsPage_BackPressed;
            HardwareButtons.BackPressed += SettingsPage_BackPressed;
        }

        #endregion

        private void SettingsPage_BackPressed(object sender, BackPressedEventArgs e)
        {
            Frame parentFrame = Window.Current.Content as Frame;
            // Ignores presses unless this page is the root frame's current content.
            if (parentFrame == null || parentFrame.Content != this)
                return;

            // When the frame cannot go back, Handled stays false and the system's default back
            // behaviour applies.
            if (parentFrame.CanGoBack)
            {
                parentFrame.GoBack();
                e.Handled = true;
            }
        }

        private void Units_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips deselections with no added item, and selection changes raised before Loaded,
            // such as the one from the constructor setting SelectedIndex.
            if (e.AddedItems.Count == 0 || !this.hasLoaded)
                return;

            var item = e.AddedItems[0] as ComboBoxItem;
            // The "automatic" item is stored as null, which the constructor maps back to index 0;
            // choosing the "metric" item stores "metric".
            string selectedTag = (item == null || item.Tag.Equals("automatic")) ? null : item.Tag as string;

            // Preferences are saved only when the value actually changes.
            if (QueryBuilder.Instance.Units != selectedTag)
            {
                QueryBuilder.Instance.Units = selectedTag;
                AppEnvironment.SaveDataToPreferences();
            }
        }

        private void fontSize_ValueChanged(object sender, RangeBaseValueChangedEventArgs e)
        {
            var slider = sender as Slider;
            if (slider != null && this.hasLoaded)
            {
                double size = slider.Value;
                AppEnvironment.FontSize = size;
                // Storing the slider value as Magnification lets the next constructed page show it
                // on the slider.
                QueryBuilder.Instance.Magnification = size;
                AppEnvironment.SaveDataToPreferences();
            }
        }

        private void keyboardEnabled_Toggled(object sender, RoutedEventArgs e)
        {
            // Unlike the other handlers, this one runs without the hasLoaded check and does not
            // call SaveDataToPreferences.
            AppEnvironment.UseCustomKeyboard = this.keyboardEnabled.IsOn;
        }
    }
}
