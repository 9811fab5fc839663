/*
 * Swaps which template renders the content as the expanded state changes, and lets the button both
 * flip that state and report it through an optional command. The two template properties and
 * IsExpanded share one change callback that reapplies the matching template, so the result is the
 * same whatever order the three are set in.
 */
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CyvaLor.Controls
{
    /// <summary>
    /// Shows its DataContext through CollapsedControl, or ExpandedControl once expanded; the
    /// button switches between the two and runs ExpandCommand with the new state.
    /// </summary>
    public sealed partial class ExpandingCollection : UserControl
    {
        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        static DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(ExpandingCollection), new PropertyMetadata(false, TemplateChanged));

        public DataTemplate CollapsedControl
        {
            get { return (DataTemplate)GetValue(CollapsedControlProperty); }
            set { SetValue(CollapsedControlProperty, value); }
        }

        static DependencyProperty CollapsedControlProperty =
            DependencyProperty.Register("CollapsedControl", typeof(DataTemplate), typeof(ExpandingCollection), new PropertyMetadata(null, TemplateChanged));

        public DataTemplate ExpandedControl
        {
            get { return (DataTemplate)GetValue(ExpandedControlProperty); }
            set { SetValue(ExpandedControlProperty, value); }
        }

        static DependencyProperty ExpandedControlProperty =
            DependencyProperty.Register("ExpandedControl", typeof(DataTemplate), typeof(ExpandingCollection), new PropertyMetadata(null, TemplateChanged));

        public ICommand ExpandCommand
        {
            get { return (ICommand)GetValue(ExpandCommandProperty); }
            set { SetValue(ExpandCommandProperty, value); }
        }

        /// <summary>
        /// ExpandCommand has no change callback; it is read only when the button is clicked.
        /// </summary>
        static DependencyProperty ExpandCommandProperty =
            DependencyProperty.Register("ExpandCommand", typeof(ICommand), typeof(ExpandingCollection), new PropertyMetadata(null));

        public ExpandingCollection()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs on changes to IsExpanded, CollapsedControl and ExpandedControl; the default false
        /// of IsExpanded fires no callback, so the collapsed template appears only once
        /// CollapsedControl is set. While the ExpandingContent element is null the change is
        /// skipped and waits for the next change of one of the three.
        /// </summary>
        private static void TemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ExpandingCollection)d;
            if (control.ExpandingContent != null)
                control.ExpandingContent.ContentTemplate = control.IsExpanded ? control.ExpandedControl : control.CollapsedControl;
        }

        /// <summary>
        /// The state flips before the command is asked, so CanExecute and Execute receive the new
        /// state, true right after expanding; the flip and the template swap it causes go ahead
        /// even when the command is null or refuses.
        /// </summary>
        private void ExpandButton_Click(object sender, RoutedEventArgs e)
        {
            IsExpanded = !IsExpanded;
            if (ExpandCommand != null && ExpandCommand.CanExecute(IsExpanded))
                ExpandCommand.Execute(IsExpanded);
        }
    }
}
