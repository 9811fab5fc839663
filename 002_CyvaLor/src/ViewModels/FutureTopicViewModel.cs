/*
 * Observable holder for a topic string and a message string, both starting empty and raising
 * change notification through SetBackingFieldAndNotify when set.
 */
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    public class FutureTopicViewModel : ObservableObject
    {
        private string _topic = "";
        public string Topic
        {
            get { return _topic; }
            set { SetBackingFieldAndNotify(ref _topic, value); }
        }

        private string _message = "";
        public string Message
        {
            get { return _message; }
            set { SetBackingFieldAndNotify(ref _message, value); }
        }
	}
}
