using System.Collections.Generic;
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Warnings
{
    /// <summary>
    /// Something the service tells about how it read the input.
    /// </summary>
    public class Warning : ObservableObject { }

    /// <summary>
    /// A warning with a text; each subclass maps _text to its own XML name.
    /// </summary>
    public class TextWarning : Warning
    {
        protected string _text = "";
    }

    public class Tip : TextWarning
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }
    }

    /// <summary>
    /// A suggested input, the element's text.
    /// </summary>
    public class DidYouMean : ScoredWarning
    {
        [XmlText]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }
    }

    public class Delimiters : TextWarning
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }
    }

    /// <summary>
    /// Says the input was read as another language; english is the message in English.
    /// </summary>
    public class LanguageMessage : TextWarning
    {
        [XmlAttribute(AttributeName = "english")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }
    }

    /// <summary>
    /// A "reinterpret" element as read from XML: the input was read as NewInterpretation, and
    /// the "alternative" children are other readings.
    /// </summary>
    public class DeserializedReinterpret : TextWarning
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }

        [XmlAttribute(AttributeName = "new")]
        public string NewInterpretation { get; set; }

        [XmlElement("alternative")]
        public List<ReinterpretAlternative> Alternatives { get; set; } = new List<ReinterpretAlternative>();
    }

    public class Reinterpret : TextWarning
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }

        private string _newInterpretation = "";

        [XmlAttribute(AttributeName = "new")]
        public string NewInterpretation
        {
            get { return _newInterpretation; }
            set { this.SetBackingFieldAndNotify(ref _newInterpretation, value); }
        }

        [XmlElement("alternative")]
        public List<ReinterpretAlternative> Alternatives { get; set; } = new List<ReinterpretAlternative>();
    }
}
