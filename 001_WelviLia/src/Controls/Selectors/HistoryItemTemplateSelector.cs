/*
 * Picks a list template by item type, so one list can interleave day headers, given as plain
 * strings, with HistoryItem entries.
 */
using CyvaLor.History;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace WelviLia.Controls.Selectors
{
    public class HistoryItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DayHeaderTemplate { get; set; }
        public DataTemplate HistoryItemTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            if (item is string)
            {
                return DayHeaderTemplate;
            }
            else if (item is HistoryItem)
            {
                return HistoryItemTemplate;
            }

            // Any other type, including null, falls back to the base selector.
            return base.SelectTemplateCore(item, container);
        }
    }
}
