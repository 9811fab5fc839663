using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using CyvaLor.Components.Pods.States;
using CyvaLor.Core;

namespace CyvaLor.Components.Pods
{
    /// <summary>
    /// SubPod (WelviLia API documentation)
    /// </summary>
    /// <remarks>
    /// Within a pod, individual results are in a tag called a "subpod". Each subpod has a title, which may be "" if there is no appropriate one; a plaintext version; and at least one of an image and a cell expression.
    /// </remarks>
    public class SubPod : ObservableObject
    {
        public SubPod()
        {
        }

        /// <summary>
        /// Title and Image go through their setters, so HasTitle is refreshed and the image, if
        /// any, is appended to the empty list.
        /// </summary>
        public SubPod(string title, Image image = null) : this()
        {
            Title = title;
            if (image != null)
                Image = image;
        }


        private string _podID = "";

        public string PodID
        {
            get { return _podID; }
            set { this.SetBackingFieldAndNotify(ref _podID, value); }
        }



        private string _title = "";

        /// <summary>
        /// Specifies the pod title. Pods are titled to reflect the kind of results that they contain. For example, the "distance" pod between New York and Chicago might be titled "distance, using great circles".
        /// </summary>
        [XmlAttribute(AttributeName = "title")]
        public string Title
        {
            get { return _title; }
            set
            {
                this.SetBackingFieldAndNotify(ref _title, value);
                // HasTitle is computed from Title, so views bound to it are told here; nothing
                // else raises it.
                RaisePropertyChanged(() => HasTitle);
            }
        }

        /// <summary>
        /// Only the empty string counts as no title; a null title would still report true.
        /// </summary>
        public bool HasTitle { get { return Title != "";} }

        private List<Image> _images = new List<Image>();

        /// <summary>
        /// To be consistent with PHP (which returns a 'imgarray' array of images instead of this singular 'img') we need an images attribute
        /// </summary>
        [XmlElement("img")]
        public List<Image> Images
        {
            get { return _images; }
            set
            {
                this.SetBackingFieldAndNotify(ref _images, value);
                // Image is derived from this list, so replacing the list must also refresh Image
                // bindings.
                RaisePropertyChanged(() => Image);
            }
        }

        // NOTE: in the case of chemical structures, we seem to get 2 (or maybe always 2) images, the second being larger. So specifically tests if more than one image is returned and returns the last (largest) image
        public Image Image
        {
            // Returns the last image, or null when the list is null or empty; with two images the
            // second, larger one is shown.
            get 
            {
                if (_images == null || _images.Count == 0)
                    return null;

                return _images.Last(); 
            }
            set
            {
                // Appends rather than replaces: setting Image twice keeps both, and the getter
                // then returns the newer one. Fails if Images was set to null.
                _images.Add(value);
                RaisePropertyChanged(() => Image);
            }
        }


        private string _plaintext = "";

        /// <summary>
        /// Provides textual version of graphical material
        /// </summary>
        [XmlElement("plaintext")]
        public string Plaintext
        {
            get { return _plaintext; }
            set { this.SetBackingFieldAndNotify(ref _plaintext, value); }
        }


        private string _minput = "";

        /// <summary>
        /// Mathematica Input
        /// </summary>
        [XmlElement("minput")]
        public string MathematicaInput
        {
            get { return _minput; }
            set { this.SetBackingFieldAndNotify(ref _minput, value); }
        }


        private string _moutput = "";

        /// <summary>
        /// Mathematica Output
        /// </summary>
        [XmlElement("moutput")]
        public string MathematicaOutput
        {
            get { return _moutput; }
            set { this.SetBackingFieldAndNotify(ref _moutput, value); }
        }


        private Cell _cell;

        /// <summary>
        /// Provides mathematical version of graphical material being displayed (a Mathematica structure)
        /// </summary>
        [XmlElement("cell")]
        public Cell Cell
        {
            get { return _cell; }
            set { this.SetBackingFieldAndNotify(ref _cell, value); }
        }


        private List<State> _states = new List<State>();

        /// <summary>
        /// Attribute indicates the presence of a parsed Pod State of a particular state type that the pod already has in a default form. A Pod State is similar to the structure used in triggering recalculation, but is used to help users understand the particular aspects of a pod that they might want to change. In the case of pods based on ArrangeByCategory, Assumptions and ExtendedKeyboard, states correspond to queries that can be significant in assumption mode. The tag <state> has the following distinguished attributes: "name", which is a natural-language name of the state (e.g. as a button label), "input", which is a string to be appended to the input expression that would trigger a recalculation in that input pod state, and "value", which is a natural-language name for the state as it is in this particular result.  
        /// </summary>
        [XmlArray("states")]
        [XmlArrayItem("state", typeof(SingleState))]
        [XmlArrayItem("statelist", typeof(StateList))]
        public List<State> States
        {
            get { return _states; }
            set
            {
                this.SetBackingFieldAndNotify(ref _states, value);
                // StatesPresent is derived from States and has no setter, so its change is raised
                // here.
                RaisePropertyChanged(() => StatesPresent);
            }
        }

        public bool StatesPresent {
            get
            {
                // A null list, which an assignment can leave, counts as having no states.
                if (States == null)
                    return false;

                return States.Count != 0;
            }
        }

        private ImageMap _imagemap;

        [XmlElement("imagemap")]
        public ImageMap ImageMap
        {
            get { return _imagemap; }
            set { this.SetBackingFieldAndNotify(ref _imagemap, value); }
        }

        /// <summary>
        /// True unless something sets it; the XML attributes never touch it.
        /// </summary>
        private bool _isValidSubPod = true;

        public bool IsValidSubPod
        {
            get { return _isValidSubPod; }
            set { this.SetBackingFieldAndNotify(ref _isValidSubPod, value); }
        }

        private string _mathML = "";
        [XmlElement(ElementName = "mathml")]
        public string MathML
        {
            get { return _mathML; }
            set { this.SetBackingFieldAndNotify(ref _mathML, value); }
        }
    }
}
