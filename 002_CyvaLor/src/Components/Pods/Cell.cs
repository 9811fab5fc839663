using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// The raw text of a "cell" element (the result as a cell expression).
    /// </summary>
    public class Cell
    {
        [XmlText]
        public string Content { get; set; }
    }
}
