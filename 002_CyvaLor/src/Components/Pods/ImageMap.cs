using System.Collections.Generic;
using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// Clickable areas of a subpod image ("imagemap" element with "rect" children).
    /// </summary>
    public class ImageMap
    {
        [XmlElement("rect")]
        public List<ImageMapRect> Rects { get; set; } = new List<ImageMapRect>();
    }

    /// <summary>
    /// An area of the image in pixels, with the URL-encoded query it stands for.
    /// </summary>
    public class ImageMapRect
    {
        [XmlAttribute("left")]
        public int Left { get; set; }

        [XmlAttribute("top")]
        public int Top { get; set; }

        [XmlAttribute("right")]
        public int Right { get; set; }

        [XmlAttribute("bottom")]
        public int Bottom { get; set; }

        [XmlAttribute("query")]
        public string Query { get; set; }

        [XmlAttribute("assumptions")]
        public string Assumptions { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }
    }
}
