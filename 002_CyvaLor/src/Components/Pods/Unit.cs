using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// Unit (WelviLia API documentation)
    /// </summary>
    /// <remarks>
    /// A <units> tag is commonly used to specify a set of alternative measurements.  Each sub tag is a <unit> tag.  <unit> tags have two attributes - one is the short name or the unit, and the other is the long name.
    /// </remarks>
    public class Unit : ObservableObject
    {
        /// <summary>
        /// Abbreviated unit name, such as ft; defaults to empty when the attribute is absent.
        /// </summary>
        private string _short = "";

        [XmlAttribute(AttributeName = "short")]
        public string Short
        {
            get { return _short; }
            set { this.SetBackingFieldAndNotify(ref _short, value); }
        }


        /// <summary>
        /// Full unit name; defaults to empty when the attribute is absent.
        /// </summary>
        private string _long = "";

        [XmlAttribute(AttributeName = "long")]
        public string Long
        {
            get { return _long; }
            set { this.SetBackingFieldAndNotify(ref _long, value); }
        }
    }
}
