using System.Collections.Generic;
using System.Xml.Serialization;
using CyvaLor.Components.Pods.States;

namespace CyvaLor.Components.Pods.Banners
{
    /// <summary>
    /// A banner of the answer; Type is "ad", "weather" or "belretro".
    /// </summary>
    public class Banner
    {
        [XmlAttribute("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// A "banner" element as read from XML; the adapter turns it into one of the typed banners.
    /// </summary>
    public class DeserializedBanner : Banner
    {
        [XmlAttribute("id")]
        public string ID { get; set; }

        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("site")]
        public string Site { get; set; }

        [XmlAttribute("text")]
        public string Text { get; set; }

        [XmlAttribute("url")]
        public string Url { get; set; }

        [XmlAttribute("thumbnail")]
        public string ThumbnailSource { get; set; }

        [XmlElement("img")]
        public Image Image { get; set; }

        [XmlArray("states")]
        [XmlArrayItem("state", typeof(SingleState))]
        [XmlArrayItem("statelist", typeof(StateList))]
        public List<State> States { get; set; } = new List<State>();
    }

    public class SiteBanner : Banner
    {
        public string Site { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
        public string Thumbnail { get; set; }
    }

    public class AdBanner : SiteBanner { }

    public class BelretroBanner : SiteBanner { }

    /// <summary>
    /// A weather banner; its ID is the pod id used to ask for another of its States.
    /// </summary>
    public class WeatherBanner : Banner
    {
        public string Title { get; set; }
        public string ID { get; set; }
        public Image Image { get; set; }
        public List<State> States { get; set; }
    }
}
