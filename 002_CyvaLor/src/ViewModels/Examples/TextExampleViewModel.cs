/*
 * Base view model for text example nodes; Text starts empty and raises change notifications when
 * set.
 */
using System.Xml.Serialization;
using CyvaLor.Core;
using CyvaLor.Examples;

namespace CyvaLor.ViewModels.Examples
{
    public class TextExampleViewModel : ObservableObject
    {
        private string _text = "";
        public string Text
        {
            get { return _text; }
            set { SetBackingFieldAndNotify(ref _text, value);  }
        }
    }
}
