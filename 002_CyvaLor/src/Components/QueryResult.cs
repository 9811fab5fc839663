using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CyvaLor.Components.Assumptions;
using CyvaLor.Components.Extras;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.Banners;
using CyvaLor.Components.Warnings;

namespace CyvaLor.Components
{
    /// <summary>
    /// The root of the service's answer to a query (element "queryresult", no XML namespace).
    /// The lists the adapter and the requester walk are never null; the optional parts (arrays
    /// and single elements) stay null when the answer has none.
    /// </summary>
    [XmlRoot("queryresult")]
    public class QueryResult
    {
        public enum ErrorReasons { None, ServerNotFound, ServerNotResponding, ServerCouldNotInterpret, CouldNotParseResult, BlockedInput, BlockedIP, ErrorWithMessage, UnknownError }

        /// <summary>
        /// The "error" child element: a service error code and its message.
        /// </summary>
        public class QueryError
        {
            [XmlElement("code")]
            public int Code { get; set; }

            [XmlElement("msg")]
            public string Message { get; set; }
        }

        public QueryResult()
        {
            QueryTime = DateTime.Now;
        }

        [XmlAttribute("input")]
        public string Input { get; set; }

        [XmlAttribute("success")]
        public bool Success { get; set; }

        [XmlAttribute("error")]
        public bool Error { get; set; }

        [XmlAttribute("numpods")]
        public int NumPods { get; set; }

        /// <summary>
        /// The pods actually held, which grows as recalculated pods are added.
        /// </summary>
        public int PodCount
        {
            get { return Pods.Count; }
        }

        [XmlAttribute("datatypes")]
        public string DataTypes { get; set; }

        [XmlAttribute("id")]
        public string ID { get; set; }

        [XmlAttribute("version")]
        public string Version { get; set; }

        [XmlAttribute("timing")]
        public double Timing { get; set; }

        [XmlAttribute("parsetiming")]
        public double ParseTiming { get; set; }

        [XmlAttribute("parsetimedout")]
        public bool ParseTimedout { get; set; }

        /// <summary>
        /// Null when the attribute is absent.
        /// </summary>
        [XmlAttribute("timedout")]
        public string ScannersTimedout { get; set; }

        [XmlAttribute("timedoutpods")]
        public string TimedOutPods { get; set; }

        /// <summary>
        /// Absolute URL that computes the pods still missing; empty or absent when none are.
        /// </summary>
        [XmlAttribute("recalculate")]
        public string RecalculateURL { get; set; }

        /// <summary>
        /// Absolute URL of the related queries.
        /// </summary>
        [XmlAttribute("related")]
        public string RelatedURL { get; set; }

        /// <summary>
        /// When this object was made, i.e. when the answer arrived.
        /// </summary>
        [XmlIgnore]
        public DateTime QueryTime { get; set; }

        [XmlIgnore]
        public ErrorReasons ErrorCode { get; set; }

        [XmlIgnore]
        public string ErrorMessage { get; set; }

        [XmlElement("error")]
        public QueryError ErrorElement { get; set; }

        [XmlElement("pod")]
        public List<Pod> Pods { get; set; } = new List<Pod>();

        [XmlArray("assumptions"), XmlArrayItem("assumption", typeof(DeserializedAssumption))]
        public List<Assumption> Assumptions { get; set; } = new List<Assumption>();

        [XmlArray("banners"), XmlArrayItem("banner", typeof(DeserializedBanner))]
        public List<Banner> Banners { get; set; } = new List<Banner>();

        [XmlElement("generalization")]
        public List<Generalization> Generalizations { get; set; } = new List<Generalization>();

        [XmlArray("warnings"), XmlArrayItem("spellcheck", typeof(Spellcheck)), XmlArrayItem("reinterpret", typeof(DeserializedReinterpret)), XmlArrayItem("delimiters", typeof(Delimiters)), XmlArrayItem("translation", typeof(Translation))]
        public List<Warning> Warnings { get; set; } = new List<Warning>();

        [XmlArray("tips"), XmlArrayItem("tip")]
        public Tip[] Tips { get; set; }

        [XmlArray("didyoumeans"), XmlArrayItem("didyoumean")]
        public DidYouMean[] DidYouMeans { get; set; }

        [XmlElement("languagemsg")]
        public LanguageMessage LanguageMessage { get; set; }

        [XmlElement("futuretopic")]
        public FutureTopic FutureTopic { get; set; }

        [XmlElement("examplepage")]
        public ExamplePage ExamplePage { get; set; }

        [XmlArray("relatedqueries"), XmlArrayItem("relatedquery")]
        public RelatedQuery[] RelatedQueries { get; set; }

        [XmlArray("sidebarlinks"), XmlArrayItem("sidebarlink")]
        public SidebarLink[] SidebarLinks { get; set; }

        [XmlArray("sources"), XmlArrayItem("source")]
        public Source[] Sources { get; set; }

        [XmlArray("relatedexamples"), XmlArrayItem("relatedexample")]
        public RelatedExample[] RelatedExamples { get; set; }
    }
}
