/*
 * Holds a translation warning built from the phrase, lang and trans attributes, raising change
 * notification through SetBackingFieldAndNotify on each set.
 */
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Warnings
{
    public class Translation : TextWarning
    {

        private string _phrase = "";

        [XmlAttribute(AttributeName = "phrase")]
        public string Phrase
        {
            get { return _phrase; }
            set { this.SetBackingFieldAndNotify(ref _phrase, value); }
        }


        /// <summary>
        /// Maps the trans attribute onto the _text field from TextWarning, so Text holds the trans
        /// value.
        /// </summary>
        [XmlAttribute(AttributeName = "trans")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }


        private string _language = "";

        [XmlAttribute(AttributeName = "lang")]
        public string Language
        {
            get { return _language; }
            set { this.SetBackingFieldAndNotify(ref _language, value); }
        }
    }
}
