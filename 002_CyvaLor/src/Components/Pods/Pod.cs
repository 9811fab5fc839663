/*
 * Maps a "pod" element onto a class that XmlSerializer fills, either as a child of a query result
 * or as the root of an answer fetched on its own. Repeated "subpod" children sit directly under
 * the pod, while states, infos, definitions, notes and sounds each come inside a wrapper element.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using CyvaLor.Components.Pods.Info;
using CyvaLor.Components.Pods.States;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// A titled block of results ("pod" element); it is also the root of an async pod answer.
    /// </summary>
    [XmlRoot("pod")]
    public class Pod
    {
        [XmlAttribute("title")]
        public string Title { get; set; }

        [XmlAttribute("scanner")]
        public string Scanner { get; set; }

        [XmlAttribute("id")]
        public string ID { get; set; }

        [XmlAttribute("index")]
        public int Index { get; set; }

        [XmlAttribute("position")]
        public int Position { get; set; }

        [XmlAttribute("error")]
        public bool Error { get; set; }

        /// <summary>
        /// Absolute URL that delivers this pod when the service computes it later.
        /// </summary>
        [XmlAttribute("async")]
        public string AsyncUrl { get; set; }

        [XmlAttribute("numsubpods")]
        public int NumSubPods { get; set; }

        [XmlElement("subpod")]
        public List<SubPod> SubPods { get; set; } = new List<SubPod>();

        /// <summary>
        /// Two item names share one list: a "state" child becomes a SingleState and a "statelist"
        /// child a StateList, kept in document order.
        /// </summary>
        [XmlArray("states")]
        [XmlArrayItem("state", typeof(SingleState))]
        [XmlArrayItem("statelist", typeof(StateList))]
        public List<State> States { get; set; } = new List<State>();

        /// <summary>
        /// Every "info" child is read as a DeserializedInfo, the only item type listed, though the
        /// collection is typed by its base.
        /// </summary>
        [XmlArray("infos"), XmlArrayItem("info", typeof(DeserializedInfo))]
        public ObservableCollection<InfoBase> Infos { get; set; } = new ObservableCollection<InfoBase>();

        [XmlArray("definitions"), XmlArrayItem("definition")]
        public List<Definition> Definitions { get; set; } = new List<Definition>();

        [XmlArray("notes"), XmlArrayItem("note")]
        public List<Note> Notes { get; set; } = new List<Note>();

        [XmlArray("sounds"), XmlArrayItem("sound")]
        public List<Sound> Sounds { get; set; } = new List<Sound>();
    }
}
