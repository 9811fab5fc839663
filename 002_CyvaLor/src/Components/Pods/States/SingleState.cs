using System.Xml.Serialization;

namespace CyvaLor.Components.Pods.States
{
    /// <summary>
    /// A "state" element: a button label (name) and the podstate token it sends (input).
    /// </summary>
    public class SingleState : State
    {
        private string _name = "";

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { this.SetBackingFieldAndNotify(ref _name, value); }
        }

        [XmlAttribute("input")]
        public override string Value
        {
            get { return _value; }
            set { this.SetBackingFieldAndNotify(ref _value, value); }
        }
    }
}
