using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaLor.Examples
{
    /// <summary>
    /// A "section-title" element: its text names a section, or its "link" child points to
    /// another examples page.
    /// </summary>
    public class DeserializedSection : ExampleNode
    {
        [XmlText]
        public List<string> Texts { get; set; } = new List<string>();

        [XmlElement("link")]
        public DeserializedSectionLink Link { get; set; }
    }

    /// <summary>
    /// An example input, the element's text.
    /// </summary>
    public class Input : TextExample
    {
    }

    /// <summary>
    /// A section heading with the nodes that follow it, built by the adapter.
    /// </summary>
    public class Section : ExampleNode
    {
        public string Text { get; set; }
        public List<ExampleNode> Nodes { get; set; } = new List<ExampleNode>();
    }

    /// <summary>
    /// A section that opens the examples page named Link.
    /// </summary>
    public class SectionLink : Section
    {
        public string Link { get; set; }
    }

    /// <summary>
    /// A section link of the root page, shown with the image at ImageSource.
    /// </summary>
    public class RootSectionLink : SectionLink
    {
        public string ImageSource { get; set; }
    }
}
