/*
 * An items control that carries a command and parameter for requesting more items and, once
 * loaded, a reference to its MorePanel items panel. The constructor hooks Loaded, and the handler
 * stores whatever Utilities.FindItemsPanel<MorePanel> returns, so Panel stays null until the
 * control has loaded.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using System.Windows.Input;
using CyvaLor.Core;

namespace CyvaLor.Controls.Layout
{
    public class MorePanelItemsControl : ItemsControl
    {
        /// <summary>
        /// The class itself only stores this command and MoreCommandParameter; it never executes
        /// them.
        /// </summary>
        public ICommand MoreCommand 
        {
            get { return (ICommand)GetValue(MoreCommandProperty); }
            set { SetValue(MoreCommandProperty, value); }
        }

        static DependencyProperty MoreCommandProperty =
            DependencyProperty.Register("MoreCommand", typeof(ICommand), typeof(MorePanelItemsControl), new PropertyMetadata(null));

        public object MoreCommandParameter
        {
            get { return GetValue(MoreCommandParameterProperty); }
            set { SetValue(MoreCommandParameterProperty, value); }
        }

        static DependencyProperty MoreCommandParameterProperty =
            DependencyProperty.Register("MoreCommandParameter", typeof(object), typeof(MorePanelItemsControl), new PropertyMetadata(null));

        public MorePanel Panel
        {
            get { return (MorePanel)GetValue(PanelProperty); }
            set { SetValue(PanelProperty, value); }
        }

        static DependencyProperty PanelProperty =
            DependencyProperty.Register("Panel", typeof(MorePanel), typeof(MorePanelItemsControl), new PropertyMetadata(null));

        public MorePanelItemsControl()
        {
            Loaded += MorePanelItemsControl_Loaded;
        }

        private void MorePanelItemsControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, so the reference is looked up again each time the
            // control re-enters the tree.
            Panel = Utilities.FindItemsPanel<MorePanel>(this);
        }
    }
}
