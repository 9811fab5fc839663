using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CyvaLor.Core;

namespace CyvaLor.Components.Assumptions
{
    /// <summary>
    /// An assumption the service made about the input, with the values it could take instead.
    /// </summary>
    public class Assumption
    {
        [XmlIgnore]
        public List<AssumptionValue> Values { get; set; } = new List<AssumptionValue>();

        /// <summary>
        /// The adapter puts the current value first.
        /// </summary>
        public AssumptionValue SelectedValue
        {
            get { return Values.FirstOrDefault(); }
        }
    }

    /// <summary>
    /// A "value" element of an assumption; Input is the assumption string to send back.
    /// </summary>
    public class AssumptionValue : ObservableObject
    {
        private string _name = "";

        [XmlAttribute("name")]
        public string Name
        {
            get { return _name; }
            set { this.SetBackingFieldAndNotify(ref _name, value); }
        }

        private string _description = "";

        [XmlAttribute("desc")]
        public string Description
        {
            get { return _description; }
            set { this.SetBackingFieldAndNotify(ref _description, value); }
        }

        private string _input = "";

        [XmlAttribute("input")]
        public string Input
        {
            get { return _input; }
            set { this.SetBackingFieldAndNotify(ref _input, value); }
        }

        private string _word = "";

        [XmlAttribute("word")]
        public string Word
        {
            get { return _word; }
            set { this.SetBackingFieldAndNotify(ref _word, value); }
        }

        private int _index;

        /// <summary>
        /// Position in the assumption's Values, set by the adapter.
        /// </summary>
        [XmlAttribute("index")]
        public int Index
        {
            get { return _index; }
            set { this.SetBackingFieldAndNotify(ref _index, value); }
        }
    }

    /// <summary>
    /// An "assumption" element as read from XML; the adapter turns it into a typed assumption.
    /// Template holds ${word}, ${wordN}, ${desc} and ${descN} placeholders.
    /// </summary>
    public class DeserializedAssumption : Assumption
    {
        [XmlAttribute("type")]
        public string Type { get; set; }

        [XmlAttribute("word")]
        public string Word { get; set; } = "";

        [XmlAttribute("desc")]
        public string Description { get; set; } = "";

        [XmlAttribute("template")]
        public string Template { get; set; }

        /// <summary>
        /// 1-based index of the value in use.
        /// </summary>
        [XmlAttribute("current")]
        public int Current { get; set; }

        [XmlAttribute("image")]
        public string Image { get; set; }

        [XmlAttribute("width")]
        public int Width { get; set; }

        [XmlAttribute("height")]
        public int Height { get; set; }

        /// <summary>
        /// The "value" children; the same list as Values, which the adapter edits.
        /// </summary>
        [XmlElement("value")]
        public List<AssumptionValue> Components
        {
            get { return Values; }
            set { Values = value; }
        }

        [XmlIgnore]
        public string PreTemplate { get; set; }

        [XmlIgnore]
        public string PostTemplate { get; set; }
    }

    public class TemplatedAssumption : Assumption
    {
        public string PreTemplate { get; set; }
        public string PostTemplate { get; set; }
    }

    public class WordAssumption : TemplatedAssumption
    {
        public string Word { get; set; }
    }

    public class DescriptionAssumption : TemplatedAssumption
    {
        public string Description { get; set; }
    }

    public class ClashAssumption : WordAssumption { }

    public class FormulaSelectAssumption : TemplatedAssumption { }

    public class FormulaSolveAssumption : TemplatedAssumption { }

    public class FormulaVariableIncludeAssumption : TemplatedAssumption { }

    public class FormulaVariableOptionAssumption : TemplatedAssumption { }

    public class FormulaVariableAssumption : DescriptionAssumption { }

    public class AttributeAssumption : DescriptionAssumption { }

    /// <summary>
    /// A diagram for formula assumptions: the image URL and its size.
    /// </summary>
    public class DiagramAssumption : Assumption
    {
        public string Image { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
