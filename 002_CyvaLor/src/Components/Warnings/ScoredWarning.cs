/*
 * Extends the text warning with a level and a numeric score, both read from XML attributes.
 */
namespace CyvaLor.Components.Warnings
{
    public class ScoredWarning : TextWarning
    {
        /// <summary>
        /// Level starts as an empty string, so it is non-null even when the attribute is absent.
        /// </summary>
        protected string _level = "";
        [System.Xml.Serialization.XmlAttribute(AttributeName = "level")]
        public string Level
        {
            get { return _level; }
            set { SetBackingFieldAndNotify(ref _level, value); }
        }

        protected float _score;
        [System.Xml.Serialization.XmlAttribute(AttributeName = "score")]
        public float Score
        {
            get { return _score; }
            set { SetBackingFieldAndNotify(ref _score, value); }
        }

    }
}
