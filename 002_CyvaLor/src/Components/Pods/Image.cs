using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// An "img" element; ImageViewModel mirrors these names and types.
    /// </summary>
    public class Image
    {
        /// <summary>
        /// Absolute URL of the picture.
        /// </summary>
        [XmlAttribute("src")]
        public string Source { get; set; }

        [XmlAttribute("alt")]
        public string Alternate { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }
    }
}
