/*
 * Keeps a combo box of assumption values and the view model's SelectedIndex in step in both
 * directions through two event handlers; the dependency properties carry a command, a border style
 * and expansion settings that this code-behind never reads. Both handlers do nothing when the
 * DataContext is not a TemplatedAssumptionViewModel.
 */
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using CyvaLor.ViewModels.Assumptions;

namespace CyvaLor.Controls.View.Assumptions
{
    public sealed partial class TemplatedAssumptionView : UserControl
    {
        /// <summary>
        /// Command and ExpandCommand default to null and have no change callbacks.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        static DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(TemplatedAssumptionView), new PropertyMetadata(null));

        public Style BorderStyle
        {
            get { return (Style)GetValue(BorderStyleProperty); }
            set { SetValue(BorderStyleProperty, value); }
        }

        static DependencyProperty BorderStyleProperty =
            DependencyProperty.Register("BorderStyle", typeof(Style), typeof(TemplatedAssumptionView), new PropertyMetadata(null));

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Default false, with no change callback, so setting it runs no code in this class.
        /// </summary>
        static DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(TemplatedAssumptionView), new PropertyMetadata(false));

        public ICommand ExpandCommand
        {
            get { return (ICommand)GetValue(ExpandCommandProperty); }
            set { SetValue(ExpandCommandProperty, value); }
        }

        static DependencyProperty ExpandCommandProperty =
            DependencyProperty.Register("ExpandCommand", typeof(ICommand), typeof(TemplatedAssumptionView), new PropertyMetadata(null));

        public TemplatedAssumptionView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The combo of values shows the view model's choice once its items are there.
        /// </summary>
        private void AssumptionValues_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting the combo's SelectedIndex raises SelectionChanged when the value differs,
            // and that handler writes the same index back to the view model.
            var assumption = DataContext as TemplatedAssumptionViewModel;
            if (assumption != null)
                ((ComboBox)sender).SelectedIndex = assumption.SelectedIndex;
        }

        /// <summary>
        /// Another value picked in the combo becomes the view model's choice, which selects it.
        /// </summary>
        private void AssumptionValues_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var assumption = DataContext as TemplatedAssumptionViewModel;
            // SelectedIndex is -1 while the combo has no selection, for instance when its items
            // are cleared; skipping it keeps the view model's choice instead of storing -1.
            var index = ((ComboBox)sender).SelectedIndex;
            if (assumption != null && index >= 0)
                assumption.SelectedIndex = index;
        }
    }
}
