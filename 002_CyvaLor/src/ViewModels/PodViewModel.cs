/*
 * Holds one pod of a result and refills it in place. Download either starts a one-time load of an
 * async pod's content from AsyncUrl or starts the image downloads. A state chosen in the pod or in
 * any subpod starts a query for this pod alone. Both request paths copy a view model built from
 * the answer onto this instance, with child events unbound before the copy and rebound after it,
 * so handlers always sit on the current children. IsRequesting keeps Download from starting a
 * second load, and StateUpdated tells the owner each time a request ends.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.States;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.WebCore;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// A pod of a result. An async pod fetches its content from AsyncUrl on Download; a chosen
    /// state asks the service for this pod alone in that state. Either way the answer is copied
    /// into this instance, so bindings keep pointing here, and StateUpdated is raised.
    /// </summary>
    public class PodViewModel : ObservableObject, IDisposable, IEventBinder, IMediaContentObject
    {
        /// <summary>
        /// Raised from the finally block of both request paths, so the owner hears of every
        /// request's end, including one that failed or returned no pod.
        /// </summary>
        public event UpdateStateEvent.StateUpdatedEventHandler StateUpdated;

        /// <summary>
        /// A region of a subpod's image map was tapped; the value is its query.
        /// </summary>
        public event StringParameterEvent.StringParameterEventHandler InputSelected;

        #region Properties

        /// <summary>
        /// Starts as an empty collection because AllStates, ImageMaps and Images enumerate it
        /// without a null check.
        /// </summary>
        private ObservableCollection<SubPodViewModel> _subPods = new ObservableCollection<SubPodViewModel>();
        public ObservableCollection<SubPodViewModel> SubPods
        {
            get { return _subPods; }
            set { SetBackingFieldAndNotify(ref _subPods, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetBackingFieldAndNotify(ref _title, value); }
        }

        private string _scanner;
        public string Scanner
        {
            get { return _scanner; }
            set { SetBackingFieldAndNotify(ref _scanner, value); }
        }

        private string _id;
        public string ID
        {
            get { return _id; }
            set { SetBackingFieldAndNotify(ref _id, value); }
        }

        private int _index;
        public int Index
        {
            get { return _index; }
            set { SetBackingFieldAndNotify(ref _index, value); }
        }

        private int _position;
        public int Position
        {
            get { return _position; }
            set { SetBackingFieldAndNotify(ref _position, value); }
        }

        private bool _error;
        public bool Error
        {
            get { return _error; }
            set { SetBackingFieldAndNotify(ref _error, value); }
        }

        private string _asyncUrl;
        public string AsyncUrl
        {
            get { return _asyncUrl; }
            set { SetBackingFieldAndNotify(ref _asyncUrl, value); }
        }

        private int _numSubPods;
        public int NumSubPods
        {
            get { return _numSubPods; }
            set { SetBackingFieldAndNotify(ref _numSubPods, value); }
        }

        private StatesViewModel _states;
        public StatesViewModel States
        {
            get { return _states; }
            set { SetBackingFieldAndNotify(ref _states, value); }
        }

        /// <summary>
        /// Starts empty; Images still treats a null value as empty, so that case is covered too.
        /// </summary>
        private ObservableCollection<ExtrasViewModel> _extras = new ObservableCollection<ExtrasViewModel>();
        public ObservableCollection<ExtrasViewModel> Extras
        {
            get { return _extras; }
            set { SetBackingFieldAndNotify(ref _extras, value); }
        }

        private ObservableCollection<Sound> _sounds;
        public ObservableCollection<Sound> Sounds
        {
            get { return _sounds; }
            set { SetBackingFieldAndNotify(ref _sounds, value); }
        }

        /// <summary>
        /// True while a state query or an async load runs. Download does not start another async
        /// load while it is set, and HasCompletedLoadingStructure reports false until it clears.
        /// </summary>
        private bool _isRequesting;
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsRequesting
        {
            get { return _isRequesting; }
            set { SetBackingFieldAndNotify(ref _isRequesting, value); }
        }

        /// <summary>
        /// Keeps BindEvents and UnbindEvents from subscribing or unsubscribing twice; Update reads
        /// it to decide whether to rebind after a copy.
        /// </summary>
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsBound { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Subscribes to the pod's own states and the subpods' states, and to every subpod image
        /// map. Calling BindEvents on each states object lets it bind its own children as well.
        /// </summary>
        public void BindEvents()
        {
            if (IsBound) { return; }
            foreach (var states in AllStates())
            {
                states.StateSelected += States_StateSelected;
                states.BindEvents();
            }
            foreach (var map in ImageMaps())
            {
                map.RectSelected += ImageMap_RectSelected;
            }
            IsBound = true;
        }

        /// <summary>
        /// Must run before SubPods or States are replaced; otherwise the handlers would stay on the
        /// old children, which the later lists no longer reach.
        /// </summary>
        public void UnbindEvents()
        {
            if (!IsBound) { return; }
            foreach (var states in AllStates())
            {
                states.StateSelected -= States_StateSelected;
                states.UnbindEvents();
            }
            foreach (var map in ImageMaps())
            {
                map.RectSelected -= ImageMap_RectSelected;
            }
            IsBound = false;
        }

        /// <summary>
        /// The pod's own states and those of its subpods all change this pod.
        /// </summary>
        private StatesViewModel[] AllStates()
        {
            // The pod's own States comes first, then each subpod's, with nulls dropped. Example:
            // States null and two subpods, only one with States, gives an array of one.
            return new[] { States }.Concat(SubPods.Select(sp => sp.States)).Where(s => s != null).ToArray();
        }

        private void States_StateSelected(object sender, StatesViewModel.StateSelectedEventArgs e)
        {
            StateQuery(e.State);
        }

        private ImageMapViewModel[] ImageMaps()
        {
            // Subpods without an image map are skipped, so a pod without any maps yields an empty
            // array.
            return SubPods.Select(sp => sp.ImageMap).Where(m => m != null).ToArray();
        }

        private void ImageMap_RectSelected(object sender, StringParameterEvent.StringParameterEventArgs e)
        {
            // Passes the tapped region's arguments on unchanged, with this pod as the sender.
            if (InputSelected != null) { InputSelected(this, e); }
        }

        #endregion

        #region Requests

        /// <summary>
        /// Records the chosen state for this pod ID in the shared QueryBuilder and asks for this
        /// pod alone. An answer is copied in, then Download fetches its images, or its async
        /// content if the copy brought an AsyncUrl. A thrown request or a null pod leaves the
        /// content as it was, but StateUpdated is still raised.
        /// </summary>
        private async void StateQuery(State state)
        {
            IsRequesting = true;
            try
            {
                // Must come before BuildQueryForPod so that the built URL carries the new state.
                QueryBuilder.Instance.AddPodState(ID, state);
                Uri query = QueryBuilder.Instance.BuildQueryForPod(ID);
                SystemLog.Instance.Write("pod state query with url: " + query.AbsoluteUri, "PodViewModel");
                Pod pod = await new PodResultRequester(query, ID).performQuery();
                if (pod != null)
                {
                    Update(pod);
                    Download();
                }
            }
            catch (Exception) { }
            finally
            {
                IsRequesting = false;
                RaiseStateUpdated();
            }
        }

        /// <summary>
        /// An answer flagged as an error, or a thrown request, sets Error and keeps the current
        /// content. Any other answer is copied in.
        /// </summary>
        private async void LoadAsyncPod()
        {
            IsRequesting = true;
            try
            {
                Pod pod = await new PodResultRequester(new Uri(AsyncUrl), ID).performPodAsync();
                if (pod.Error)
                {
                    Error = true;
                }
                else
                {
                    Update(pod);
                }
            }
            catch (Exception)
            {
                Error = true;
            }
            finally
            {
                // The content has come (or never will), so Download goes on to the images.
                AsyncUrl = null;
                IsRequesting = false;
                RaiseStateUpdated();
            }
            // Runs after the finally block has cleared AsyncUrl, so Download takes the image
            // branch and cannot start another load here. This holds even if the copied answer
            // brought its own AsyncUrl. It also runs after an error, downloading whatever images
            // the pod already has.
            Download();
        }

        /// <summary>
        /// wasBound is read first because UnbindEvents resets IsBound to false. A pod that was not
        /// bound before the copy stays unbound after it.
        /// </summary>
        private void Update(Pod pod)
        {
            bool wasBound = IsBound;
            UnbindEvents();
            // The answer is turned into a fresh view model and its properties are copied onto this
            // object. References the owner and the UI hold to this instance stay valid.
            ViewModelFactory.CopyPropertiesUsingReflection(ViewModelFactory.CreateViewModel(pod), this);
            if (wasBound) { BindEvents(); }
        }

        private void RaiseStateUpdated()
        {
            if (StateUpdated != null) { StateUpdated(this); }
        }

        #endregion

        #region IMediaContentObject

        /// <summary>
        /// Example: AsyncUrl set and no request running gives false, because the content is still
        /// to be fetched. Once LoadAsyncPod has finished, both conditions hold.
        /// </summary>
        public bool HasCompletedLoadingStructure()
        {
            return string.IsNullOrEmpty(AsyncUrl) && !IsRequesting;
        }

        public bool HasCompletedLoadingContent()
        {
            // All on an empty array is true, so a pod without images is complete as soon as its
            // structure is.
            return HasCompletedLoadingStructure() && Images().All(i => i.HasCompletedLoadingContent());
        }

        /// <summary>
        /// Fetches an async pod's content first; otherwise downloads the images.
        /// </summary>
        public void Download()
        {
            // While AsyncUrl is set, no images are downloaded. A repeated call during a running
            // load does nothing.
            if (!string.IsNullOrEmpty(AsyncUrl))
            {
                if (!IsRequesting) { LoadAsyncPod(); }
                return;
            }
            foreach (var image in Images())
            {
                image.Download();
            }
        }

        private ImageViewModel[] Images()
        {
            // Subpods with null Images count as empty. A units extra adds its one image and an
            // infos extra adds each link's image. Nulls are removed at the end, so entries without
            // an image drop out.
            var images = SubPods.SelectMany(sp => sp.Images ?? new ObservableCollection<ImageViewModel>()).ToList();
            foreach (var extra in Extras ?? new ObservableCollection<ExtrasViewModel>())
            {
                if (extra is UnitsViewModel) { images.Add((extra as UnitsViewModel).Image); }
                if (extra is InfosViewModel) { images.AddRange((extra as InfosViewModel).Links.Select(l => l.Image)); }
            }
            return images.Where(i => i != null).ToArray();
        }

        #endregion

        /// <summary>
        /// Only unbinds the child events; a request already running still finishes and copies its
        /// answer.
        /// </summary>
        public void Dispose()
        {
            UnbindEvents();
        }
    }
}
