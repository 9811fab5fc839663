using System.Xml.Serialization;

namespace CyvaLor.Components
{
    /// <summary>
    /// A more general query the service offers; Id and Server are read from Url by the adapter.
    /// </summary>
    public class Generalization
    {
        [XmlAttribute("topic")]
        public string Topic { get; set; }

        [XmlAttribute("desc")]
        public string Description { get; set; }

        /// <summary>
        /// Absolute URL carrying the id and s parameters.
        /// </summary>
        [XmlAttribute("url")]
        public string Url { get; set; }

        [XmlIgnore]
        public string Id { get; set; }

        [XmlIgnore]
        public int Server { get; set; }
    }
}
