/*
 * Holds a spelling warning made of the misspelled word, a suggested replacement and a message
 * text, each read from an XML attribute and raising change notification when set.
 */
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Warnings
{
    public class Spellcheck : TextWarning
    {
        /// <summary>
        /// Stores into the _text field declared by TextWarning and exposes it under the text
        /// attribute.
        /// </summary>
        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }


        private string _word = "";

        [XmlAttribute(AttributeName = "word")]
        public string Word
        {
            get { return _word; }
            set { this.SetBackingFieldAndNotify(ref _word, value); }
        }


        private string _suggestion = "";

        [XmlAttribute(AttributeName = "suggestion")]
        public string Suggestion
        {
            get { return _suggestion; }
            set { this.SetBackingFieldAndNotify(ref _suggestion, value); }
        }
    }
}
