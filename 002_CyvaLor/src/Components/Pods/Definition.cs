using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// A "definition" element of a pod; DefinitionViewModel mirrors it.
    /// </summary>
    public class Definition
    {
        [XmlAttribute("word")]
        public string Word { get; set; }

        [XmlAttribute("desc")]
        public string Description { get; set; }
    }
}
