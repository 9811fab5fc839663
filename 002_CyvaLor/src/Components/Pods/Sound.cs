using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// A "sound" element: the URL of a sound and its MIME type.
    /// </summary>
    public class Sound
    {
        [XmlAttribute("url")]
        public string Url { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }
    }
}
