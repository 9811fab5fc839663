namespace CyvaLor.Controls.Converters
{
    using System.Collections;
    using Windows.UI.Xaml.Data;

    using CyvaLor.ViewModels.Examples;

    /// <summary>
    /// Gives the number of nodes an examples page (or its node list) holds; nothing counts as 0.
    /// </summary>
    public class ExamplesPageItemCountConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var page = value as ExamplePageViewModel;
            var nodes = ( page != null ) ? page.Nodes as ICollection : value as ICollection;

            return nodes == null ? 0 : nodes.Count;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
