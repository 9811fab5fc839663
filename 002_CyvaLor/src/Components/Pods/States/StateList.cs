/*
 * Represents a state that groups several single states, with its displayed Value serialized as an
 * XML attribute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Pods.States
{
    public class StateList : State
    {
        protected List<State> _states = new List<State>();


        [XmlElement("state", typeof(SingleState))]
        public List<State> States
        {
            get { return _states; }
            set
            {
                this.SetBackingFieldAndNotify(ref _states, value);

                // Only a non-empty list updates Value, by copying the first state's Value; an
                // empty list keeps the previous Value.
                if (_states.Count > 0)
                    Value = _states.First().Value;
            }
        }

        [XmlAttribute(AttributeName = "value")]
        public override string Value
        {
            get { return _value; }
            set { this.SetBackingFieldAndNotify(ref _value, value); }
        }
    }
}
