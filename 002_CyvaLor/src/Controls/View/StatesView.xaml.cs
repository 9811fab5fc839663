using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using CyvaLor.Components.Pods.States;

namespace CyvaLor.Controls.View
{
    public sealed partial class StatesView : UserControl
    {
        public StatesView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The list shows the state it is in once its entries are there.
        /// </summary>
        private void StateList_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = (ComboBox)sender;
            var list = combo.DataContext as StateList;
            if (list != null)
                combo.SelectedItem = list.States.FirstOrDefault(s => s.Value == list.Value);
        }

        /// <summary>
        /// Picking an entry of a state list makes it the list's value, which asks for that state.
        /// </summary>
        private void StateList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = (ComboBox)sender;
            var list = combo.DataContext as StateList;
            var state = combo.SelectedItem as State;
            if (list != null && state != null)
                list.Value = state.Value;
        }
    }
}
