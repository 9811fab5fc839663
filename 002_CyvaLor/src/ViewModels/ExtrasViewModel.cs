/*
 * Defines the extra content that can sit under a pod, as observable view models. There is an
 * abstract base, kinds for units (image, text and a unit list), for info link groups and for a
 * satellite link, and a group type that pairs text, links and an image. The XmlInclude list on the
 * base lets XmlSerializer write a property typed as ExtrasViewModel with the concrete kind it
 * holds, and read that kind back. A kind missing from the list cannot be serialized through the
 * base type.
 */
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.Info;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// Base of the extras shown under a pod; the kinds are listed so a saved result reads back.
    /// </summary>
    [XmlInclude(typeof(UnitsViewModel)), XmlInclude(typeof(NotesAndDefinitionsViewModel)), XmlInclude(typeof(InfosViewModel)), XmlInclude(typeof(SatelliteViewModel))]
    public abstract class ExtrasViewModel : ObservableObject
    {
    }

    public class UnitsViewModel : ExtrasViewModel
    {
        private ImageViewModel _image;
        public ImageViewModel Image
        {
            get { return _image; }
            set { SetBackingFieldAndNotify(ref _image, value); }
        }

        private string _text;
        public string Text
        {
            get { return _text; }
            set { SetBackingFieldAndNotify(ref _text, value); }
        }

        /// <summary>
        /// Starts empty, so reading Units on a fresh object gives a collection, not null, until a
        /// setter assigns null.
        /// </summary>
        private ObservableCollection<Unit> _units = new ObservableCollection<Unit>();
        public ObservableCollection<Unit> Units
        {
            get { return _units; }
            set { SetBackingFieldAndNotify(ref _units, value); }
        }
    }

    public class InfosViewModel : ExtrasViewModel
    {
        /// <summary>
        /// Starts empty like Units, so a fresh InfosViewModel has no link groups but a usable
        /// collection.
        /// </summary>
        private ObservableCollection<LinksInfoViewModel> _links = new ObservableCollection<LinksInfoViewModel>();
        public ObservableCollection<LinksInfoViewModel> Links
        {
            get { return _links; }
            set { SetBackingFieldAndNotify(ref _links, value); }
        }
    }

    public class SatelliteViewModel : ExtrasViewModel
    {
        private string _link;
        /// <summary>
        /// A bingmaps: address of the place the pod is about.
        /// </summary>
        public string Link
        {
            get { return _link; }
            set { SetBackingFieldAndNotify(ref _link, value); }
        }
    }

    public class LinksInfoViewModel : ObservableObject
    {
        private string _text;
        public string Text
        {
            get { return _text; }
            set { SetBackingFieldAndNotify(ref _text, value); }
        }

        /// <summary>
        /// Unlike the other collections in this file, this one starts null, so Links must be
        /// assigned before any link can be added.
        /// </summary>
        private ObservableCollection<Link> _links;
        public ObservableCollection<Link> Links
        {
            get { return _links; }
            set { SetBackingFieldAndNotify(ref _links, value); }
        }

        private ImageViewModel _image;
        public ImageViewModel Image
        {
            get { return _image; }
            set { SetBackingFieldAndNotify(ref _image, value); }
        }
    }
}
