using System.Xml.Serialization;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// A "note" element of a pod, its text being the note; NoteViewModel mirrors it.
    /// </summary>
    public class Note
    {
        [XmlText]
        public string Text { get; set; }
    }
}
