using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// A source of the result's data, filled by name from the model's Text and Url.
    /// </summary>
    public class SourceViewModel : ObservableObject
    {
        private string _text = "";
        public string Text
        {
            get { return _text; }
            set { SetBackingFieldAndNotify(ref _text, value); }
        }

        private string _url = "";
        public string Url
        {
            get { return _url; }
            set { SetBackingFieldAndNotify(ref _url, value); }
        }
    }
}
