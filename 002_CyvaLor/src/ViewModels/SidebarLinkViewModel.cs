using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// A sidebar link: its text with the source in brackets, and where it leads.
    /// </summary>
    public class SidebarLinkViewModel : ObservableObject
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
