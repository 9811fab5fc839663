using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaLor.Components.Pods.Info
{
    /// <summary>
    /// Extra information attached to a pod.
    /// </summary>
    public class InfoBase
    {
        [XmlAttribute("text")]
        public string Text { get; set; }
    }

    /// <summary>
    /// An "info" element as read from XML; the pod adapter turns it into a UnitsInfo or a
    /// LinksInfo.
    /// </summary>
    public class DeserializedInfo : InfoBase
    {
        [XmlElement("units")]
        public Units Units { get; set; }

        [XmlElement("link")]
        public List<Link> Links { get; set; }

        [XmlElement("img")]
        public Image Image { get; set; }
    }

    public class UnitsInfo : InfoBase
    {
        public List<Unit> Units { get; set; }
        public Image Image { get; set; }
    }

    public class LinksInfo : InfoBase
    {
        public List<Link> Links { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// A "link" element; Url is absolute.
    /// </summary>
    public class Link
    {
        [XmlAttribute("url")]
        public string Url { get; set; }

        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }
    }
}
