using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Extras
{
    /// <summary>
    /// A text with a link, the base of sidebar links and sources.
    /// </summary>
    public class TextUrlExtra : ObservableObject
    {
        private string _text = "";

        [XmlAttribute(AttributeName = "text")]
        public string Text
        {
            get { return _text; }
            set { this.SetBackingFieldAndNotify(ref _text, value); }
        }

        private string _url = "";

        [XmlAttribute(AttributeName = "url")]
        public string Url
        {
            get { return _url; }
            set { this.SetBackingFieldAndNotify(ref _url, value); }
        }
    }

    /// <summary>
    /// A "relatedquery" element: an input related to the query.
    /// </summary>
    public class RelatedQuery : ObservableObject
    {
        private string _input = "";

        [XmlAttribute(AttributeName = "input")]
        public string Input
        {
            get { return _input; }
            set { this.SetBackingFieldAndNotify(ref _input, value); }
        }
    }

    /// <summary>
    /// A "relatedexample" element: an example input of a related category.
    /// </summary>
    public class RelatedExample
    {
        [XmlAttribute("input")]
        public string Input { get; set; }

        [XmlAttribute("desc")]
        public string Description { get; set; }

        [XmlAttribute("category")]
        public string Category { get; set; }
    }

    /// <summary>
    /// A "futuretopic" element: the input is about a topic the service does not cover yet.
    /// </summary>
    public class FutureTopic
    {
        [XmlAttribute("topic")]
        public string Topic { get; set; }

        [XmlAttribute("msg")]
        public string Message { get; set; }
    }

    /// <summary>
    /// An "examplepage" element: the input names an examples category.
    /// </summary>
    public class ExamplePage
    {
        [XmlAttribute("category")]
        public string Category { get; set; }
    }
}
