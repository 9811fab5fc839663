namespace CyvaLor.Controls.Converters
{
    using Windows.UI.Xaml.Data;

    using CyvaLor.ViewModels;

    /// <summary>
    /// The line shown while a result is on its way; nothing once it is there.
    /// </summary>
    public class RequestStateToStringConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            return ( value is QueryResultViewModel.RequestStates ) && ( (QueryResultViewModel.RequestStates)value == QueryResultViewModel.RequestStates.Requesting )
                ? "Computing..."
                : "";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException( );
        }
    }
}
