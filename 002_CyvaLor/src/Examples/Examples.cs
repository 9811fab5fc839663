/*
 * XML-serializable model of an example page: an example root with a category and an ordered, mixed
 * list of section titles, inputs and captions, each mapped to an ExampleNode subclass by element
 * name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaLor.Examples
{
    #region Examples
    public abstract class ExampleNode {
        protected ExampleNode() { }
    }

    public abstract class TextExample : ExampleNode {
        [XmlText]
        public string Text { get; set; }

        protected TextExample() { }
    }

    public class Caption : TextExample
    {
        public Caption() { }
    }

    public class DeserializedSectionLink : TextExample
    {
        [XmlAttribute(AttributeName = "ref")]
        public string Link { get; set; }

        public DeserializedSectionLink() { }
    }
    

    [XmlRoot("example")]
    public class ExamplePage
    {
        /// <summary>
        /// Without serializer attributes these map to same-named child elements.
        /// </summary>
        public string FileName { get; set; }
        public List<string> BreadcrumbTrail { get; set; }

        [XmlElement("category")]
        public string Category { get; set; }

        /// <summary>
        /// Mapping several element names onto one list keeps the document order of the mixed
        /// children.
        /// </summary>
        [XmlElement("section-title", typeof(DeserializedSection))]
        [XmlElement("input", typeof(Input))]
        [XmlElement("caption", typeof(Caption))]

        public List<ExampleNode> Examples { get; set; }
    }
    #endregion
}
