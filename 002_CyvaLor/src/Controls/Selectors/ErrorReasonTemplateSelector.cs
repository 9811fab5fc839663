/*
 * Maps a boxed ErrorReasons value, imported from QueryResult by the static using, to the template
 * for that error. Each of the eight named reasons has its own template property. Non-enum items
 * and values that match no case go to the base selector.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using static CyvaLor.Components.QueryResult;

namespace CyvaLor.Controls.Selectors
{
    public class ErrorReasonTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ServerNotFoundTemplate { get; set; }
        public DataTemplate ServerNotRespondingTemplate { get; set; }
        public DataTemplate ServerCouldNotInterpretTemplate { get; set; }
        public DataTemplate CouldNotParseResultTemplate { get; set; }
        public DataTemplate BlockedInputTemplate { get; set; }
        public DataTemplate BlockedIPTemplate { get; set; }
        public DataTemplate ErrorWithMessageTemplate { get; set; }
        public DataTemplate UnknownErrorTemplate { get; set; }

        protected override DataTemplate SelectTemplateCore (object item, DependencyObject container)
        {
            // Checks the boxed type before the unboxing cast, so an item of another type never
            // reaches the cast and cannot throw there.
            if(item is ErrorReasons)
            {
                // A template property that was never set returns null for its reason rather than
                // falling back to the base selector.
                switch((ErrorReasons)item)
                {
                    case ErrorReasons.ServerNotFound:
                        return ServerNotFoundTemplate;
                    case ErrorReasons.ServerNotResponding:
                        return ServerNotRespondingTemplate;
                    case ErrorReasons.ServerCouldNotInterpret:
                        return ServerCouldNotInterpretTemplate;
                    case ErrorReasons.CouldNotParseResult:
                        return CouldNotParseResultTemplate;
                    case ErrorReasons.BlockedInput:
                        return BlockedInputTemplate;
                    case ErrorReasons.BlockedIP:
                        return BlockedIPTemplate;
                    case ErrorReasons.ErrorWithMessage:
                        return ErrorWithMessageTemplate;
                    case ErrorReasons.UnknownError:
                        return UnknownErrorTemplate;
                }
            }
            return base.SelectTemplateCore (item, container);
        }
    }
}
