/*
 * A scored warning whose body is the XML element's text content, held in Text with change
 * notification.
 */
namespace CyvaLor.Components.Warnings
{
    public class ReinterpretAlternative : ScoredWarning
    {
        protected string _text;
        [System.Xml.Serialization.XmlText]
        public string Text
        {
            get { return _text; }
            set { SetBackingFieldAndNotify(ref _text, value); }
        }
    }
}
