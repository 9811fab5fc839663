using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Pods.States
{
    /// <summary>
    /// A pod state; Value is what QueryBuilder sends back as the podstate token.
    /// </summary>
    public class State : ObservableObject
    {
        protected string _value = "";

        [XmlIgnore]
        public virtual string Value
        {
            get { return _value; }
            set { this.SetBackingFieldAndNotify(ref _value, value); }
        }
    }
}
