/*
 * Models a sidebar link as a TextUrlExtra that adds a source attribute and plain and marked-up
 * excerpt elements for XML serialization; each setter goes through SetBackingFieldAndNotify so
 * bound views see changes.
 */
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Extras
{
    public class SidebarLink : TextUrlExtra
    {
        /// <summary>
        /// The empty default keeps Source non-null when the attribute is absent.
        /// </summary>
        private string _source = "";

        [XmlAttribute(AttributeName = "source")]
        public string Source
        {
            get { return _source; }
            set { this.SetBackingFieldAndNotify(ref _source, value); }
        }


        private string _excerpt = "";

        [XmlElement("excerpt")]
        public string Excerpt
        {
            get { return _excerpt; }
            set { this.SetBackingFieldAndNotify(ref _excerpt, value); }
        }


        private string _excerptWithMarkup = "";

        [XmlElement("excerptwithmarkup")]
        public string ExcerptWithMarkup
        {
            get { return _excerptWithMarkup; }
            set { this.SetBackingFieldAndNotify(ref _excerptWithMarkup, value); }
        }
    }
}
