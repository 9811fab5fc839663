/*
 * Holds one query's result page and refills it in place. PerformQuery stamps a new request number,
 * prepares the shared QueryBuilder and fetches the result. If no later request or Reset has
 * changed the number, it copies a freshly built view model onto this instance and starts the
 * follow-up work: content downloads, related-query processing and a recalculation whose pods
 * AddPods appends. QueryResultChanged marks the Requesting and Cached steps, while StateUpdated
 * passes on later changes from pods, weather banners, next steps and appended pods. Child events
 * are always unbound before a copy and rebound after it.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CyvaLor.Components;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.ViewModels.Assumptions;
using CyvaLor.ViewModels.Examples;
using CyvaLor.WebCore;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The result page of one query. PerformQuery builds the query, fetches it and fills this
    /// instance from the result's view models; then the async pods, images, recalculation and
    /// related queries fill in. A choice inside the result (an assumption, a did-you-mean, a
    /// related query, an example) raises QueryChanged with the input to run next; the owner runs
    /// it on a new instance. Later changes of the shown result raise StateUpdated.
    /// </summary>
    public class QueryResultViewModel : ObservableObject, IDisposable, IEventBinder
    {
        #region Nested types

        /// <summary>
        /// None at the start and after Reset, Requesting from the start of PerformQuery, and Cached
        /// once an answer has been copied in. A dropped stale answer changes nothing here.
        /// </summary>
        public enum RequestStates
        {
            None,
            Requesting,
            Cached
        }

        /// <summary>
        /// Result of GetExpirationStatus, judged from QueryTime.
        /// </summary>
        public enum RequestExpirationStatus
        {
            Valid,
            Expired
        }

        /// <summary>
        /// Carries the new request state together with the result it belongs to.
        /// </summary>
        public class QueryResultChangedEventArgs : EventArgs
        {
            public RequestStates RequestState { get; private set; }
            public QueryResultViewModel QueryResult { get; private set; }

            public QueryResultChangedEventArgs(RequestStates requestState, QueryResultViewModel queryResult)
            {
                RequestState = requestState;
                QueryResult = queryResult;
            }
        }

        /// <summary>
        /// Marker items of the result list for a computation that ran out of time.
        /// </summary>
        public class ComputationTimeout
        {
        }

        public class NoMoreResultsTimeout
        {
        }

        public delegate void QueryResultChangedEventHandler(object sender, QueryResultChangedEventArgs e);

        #endregion

        #region Events

        public event QueryResultChangedEventHandler QueryResultChanged;
        public event StringParameterEvent.StringParameterEventHandler QueryChanged;
        public event UpdateStateEvent.StateUpdatedEventHandler StateUpdated;

        /// <summary>
        /// RequestState is set before the event fires, so handlers that read the property see the
        /// new value.
        /// </summary>
        private void RaiseQueryResultChanged(RequestStates state)
        {
            RequestState = state;
            if (QueryResultChanged != null)
            {
                QueryResultChanged(this, new QueryResultChangedEventArgs(state, this));
            }
        }

        /// <summary>
        /// This class only raises the input; the subscriber decides whether to run it on another
        /// instance.
        /// </summary>
        private void RaiseQueryChanged(string input)
        {
            if (QueryChanged != null)
            {
                QueryChanged(this, new StringParameterEvent.StringParameterEventArgs(input));
            }
        }

        private void RaiseStateUpdated()
        {
            if (StateUpdated != null)
            {
                StateUpdated(this);
            }
        }

        #endregion

        #region Properties

        private RequestStates _requestState;
        [ViewModelFactory.IgnoreCopy]
        public RequestStates RequestState
        {
            get { return _requestState; }
            set { SetBackingFieldAndNotify(ref _requestState, value); }
        }

        /// <summary>
        /// True until the first PerformQuery. Reset copies a new instance over this one, which
        /// brings it back to true.
        /// </summary>
        private bool _inInitialState = true;
        public bool InInitialState
        {
            get { return _inInitialState; }
            set { SetBackingFieldAndNotify(ref _inInitialState, value); }
        }

        private string _input;
        public string Input
        {
            get { return _input; }
            set { SetBackingFieldAndNotify(ref _input, value); }
        }

        private bool _success;
        public bool Success
        {
            get { return _success; }
            set { SetBackingFieldAndNotify(ref _success, value); }
        }

        private bool _error;
        public bool Error
        {
            get { return _error; }
            set { SetBackingFieldAndNotify(ref _error, value); }
        }

        private int _numPods;
        public int NumPods
        {
            get { return _numPods; }
            set { SetBackingFieldAndNotify(ref _numPods, value); }
        }

        private string _dataTypes;
        public string DataTypes
        {
            get { return _dataTypes; }
            set { SetBackingFieldAndNotify(ref _dataTypes, value); }
        }

        private string _id;
        public string ID
        {
            get { return _id; }
            set { SetBackingFieldAndNotify(ref _id, value); }
        }

        private string _recalculateUrl;
        public string RecalculateURL
        {
            get { return _recalculateUrl; }
            set { SetBackingFieldAndNotify(ref _recalculateUrl, value); }
        }

        private string _version;
        public string Version
        {
            get { return _version; }
            set { SetBackingFieldAndNotify(ref _version, value); }
        }

        /// <summary>
        /// GetExpirationStatus measures age from this value. A never-set value is
        /// DateTime.MinValue, so such a result counts as Expired.
        /// </summary>
        private DateTime _queryTime;
        public DateTime QueryTime
        {
            get { return _queryTime; }
            set { SetBackingFieldAndNotify(ref _queryTime, value); }
        }

        private double _timing;
        public double Timing
        {
            get { return _timing; }
            set { SetBackingFieldAndNotify(ref _timing, value); }
        }

        private double _parseTiming;
        public double ParseTiming
        {
            get { return _parseTiming; }
            set { SetBackingFieldAndNotify(ref _parseTiming, value); }
        }

        private bool _parseTimedout;
        public bool ParseTimedout
        {
            get { return _parseTimedout; }
            set { SetBackingFieldAndNotify(ref _parseTimedout, value); }
        }

        private string _scannersTimedout;
        public string ScannersTimedout
        {
            get { return _scannersTimedout; }
            set { SetBackingFieldAndNotify(ref _scannersTimedout, value); }
        }

        private string _timedOutPods;
        public string TimedOutPods
        {
            get { return _timedOutPods; }
            set { SetBackingFieldAndNotify(ref _timedOutPods, value); }
        }

        private QueryResult.ErrorReasons _errorCode;
        public QueryResult.ErrorReasons ErrorCode
        {
            get { return _errorCode; }
            set { SetBackingFieldAndNotify(ref _errorCode, value); }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetBackingFieldAndNotify(ref _errorMessage, value); }
        }

        /// <summary>
        /// Starts empty because BindChildren and DownloadContent enumerate it without a null check.
        /// The collections below start null and are checked each time.
        /// </summary>
        private ObservableCollection<PodViewModel> _pods = new ObservableCollection<PodViewModel>();
        public ObservableCollection<PodViewModel> Pods
        {
            get { return _pods; }
            set { SetBackingFieldAndNotify(ref _pods, value); }
        }

        /// <summary>
        /// The XmlArrayItem attributes map each element name to its concrete assumption type when
        /// XmlSerializer reads or writes the list.
        /// </summary>
        private ObservableCollection<AssumptionViewModelBase> _assumptions;
        [XmlArrayItem("clash", typeof(ClashAssumptionViewModel)), XmlArrayItem("subcategory", typeof(SubCategoryAssumptionViewModel))]
        [XmlArrayItem("description", typeof(DescriptionAssumptionViewModel)), XmlArrayItem("formula", typeof(FormulaAssumptionViewModel))]
        public ObservableCollection<AssumptionViewModelBase> Assumptions
        {
            get { return _assumptions; }
            set { SetBackingFieldAndNotify(ref _assumptions, value); }
        }

        private ObservableCollection<BannerViewModel> _banners;
        /// <summary>
        /// Same mapping as for assumptions: each element name selects the banner subclass that
        /// XmlSerializer creates.
        /// </summary>
        [XmlArrayItem("weather", typeof(WeatherBannerViewModel)), XmlArrayItem("ad", typeof(AdBannerViewModel)), XmlArrayItem("belretro", typeof(BelretroBannerViewModel))]
        public ObservableCollection<BannerViewModel> Banners
        {
            get { return _banners; }
            set { SetBackingFieldAndNotify(ref _banners, value); }
        }

        private ObservableCollection<GeneralizationViewModel> _generalizations;
        public ObservableCollection<GeneralizationViewModel> Generalizations
        {
            get { return _generalizations; }
            set { SetBackingFieldAndNotify(ref _generalizations, value); }
        }

        private NextStepsViewModel _nextSteps;
        public NextStepsViewModel NextSteps
        {
            get { return _nextSteps; }
            set { SetBackingFieldAndNotify(ref _nextSteps, value); }
        }

        private ExamplePageViewModel _examplePage;
        public ExamplePageViewModel ExamplePage
        {
            get { return _examplePage; }
            set { SetBackingFieldAndNotify(ref _examplePage, value); }
        }

        private ObservableCollection<RelatedExampleViewModel> _relatedExamples;
        public ObservableCollection<RelatedExampleViewModel> RelatedExamples
        {
            get { return _relatedExamples; }
            set { SetBackingFieldAndNotify(ref _relatedExamples, value); }
        }

        private QueryInformationViewModel _queryInformation;
        public QueryInformationViewModel QueryInformation
        {
            get { return _queryInformation; }
            set { SetBackingFieldAndNotify(ref _queryInformation, value); }
        }

        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsBound { get; set; }

        #endregion

        /// <summary>
        /// Counts the requests; an answer is dropped when a later request or a Reset has come.
        /// </summary>
        private int _requestId;

        #region Query

        /// <summary>
        /// The request number taken here is compared after every await. Stale answers are dropped
        /// without touching this instance. Example: query A gets 1 and query B gets 2 before A
        /// answers; A's answer then sees 1 != 2 and returns.
        /// </summary>
        public async Task PerformQuery(string input)
        {
            int requestId = ++_requestId;
            QueryBuilder qb = QueryBuilder.Instance;
            // A new input starts from the service's defaults. The same input again is a re-query
            // after a choice in its result, which the builder still holds.
            if (qb.Input != input)
            {
                qb.ClearQueryModifications();
            }
            qb.Input = input;
            Input = input;
            InInitialState = false;
            // Raised before any network work, so the owner can show that a request is running.
            RaiseQueryResultChanged(RequestStates.Requesting);

            QueryResult result;
            try
            {
                // The geolocation update is awaited before qb.Url is read for the request.
                await qb.UpdateGeoLocation();
                result = await new QueryResultRequester(qb.Url, WebRequester.DefaultCancellationToken).performQuery();
            }
            catch (Exception e)
            {
                // A failure becomes an error result, so the same copy path below fills the page. A
                // TaskCanceledException gives ServerNotResponding; any other exception gives
                // ServerNotFound.
                result = new QueryResult();
                result.Error = true;
                result.ErrorCode = e is TaskCanceledException ? QueryResult.ErrorReasons.ServerNotResponding : QueryResult.ErrorReasons.ServerNotFound;
            }
            // A stale answer leaves the page alone and raises no Cached, since the later request
            // owns the page.
            if (requestId != _requestId)
            {
                return;
            }

            // Unbinding first detaches handlers from the children the copy is about to replace.
            UnbindEvents();
            ViewModelFactory.CopyPropertiesUsingReflection(ViewModelFactory.CreateViewModel(result), this);
            // The page keeps the input as it was asked, whatever the answer echoes.
            Input = input;
            // Binding comes before the downloads, so loads started below report through this
            // instance's handlers.
            BindEvents();
            DownloadContent();
            if (NextSteps != null)
            {
                NextSteps.ProcessRelatedQueries(WebRequester.DefaultCancellationToken);
            }
            if (!string.IsNullOrEmpty(RecalculateURL))
            {
                // Not awaited, so Cached is raised before the recalculated pods arrive. The
                // request number goes with it, so a later query or Reset drops its pods.
                AddPods(new QueryResultRequester(new Uri(RecalculateURL), WebRequester.DefaultCancellationToken), requestId);
            }
            // Raised while pod loads, image downloads and the recalculation may still be running;
            // their completion arrives as StateUpdated.
            RaiseQueryResultChanged(RequestStates.Cached);
        }

        /// <summary>
        /// Adds the pods of a further request (recalculation, generalization) to this result.
        /// </summary>
        private async void AddPods(QueryResultRequester requester, int requestId)
        {
            // Each new pod is appended, bound if the page is bound, and started downloading.
            // NumPods then follows the real count, and RecalculateURL takes the answer's value
            // without being fetched again here. A stale answer returns before StateUpdated is
            // raised, while a failed request still raises it.
            try
            {
                QueryResult result = await requester.performQuery(true);
                if (requestId != _requestId)
                {
                    return;
                }
                foreach (var pod in result.Pods)
                {
                    var pvm = ViewModelFactory.CreateViewModel(pod);
                    Pods.Add(pvm);
                    if (IsBound)
                    {
                        // Matches the binding state of the existing pods, so a later UnbindEvents,
                        // which walks Pods, detaches this one too.
                        BindPod(pvm, true);
                    }
                    pvm.Download();
                }
                NumPods = Pods.Count;
                RecalculateURL = result.RecalculateURL;
            }
            catch (Exception) { }
            RaiseStateUpdated();
        }

        /// <summary>
        /// Starts what the result still has to fetch: async pods and images.
        /// </summary>
        private void DownloadContent()
        {
            // Each pod either loads its async content or downloads its images; banners and
            // assumptions start their own downloads.
            foreach (var pod in Pods)
            {
                pod.Download();
            }
            if (Banners != null)
            {
                foreach (var banner in Banners)
                {
                    banner.Download();
                }
            }
            if (Assumptions != null)
            {
                foreach (var assumption in Assumptions)
                {
                    assumption.Download();
                }
            }
        }

        /// <summary>
        /// Cancels what is on the way and brings this instance back to its initial state.
        /// </summary>
        public void Reset()
        {
            // The request number is bumped first, so any PerformQuery or AddPods still awaiting
            // finds it changed and drops its answer. Events are unbound before a new instance's
            // defaults are copied over this one. RequestState is then set directly, and no
            // QueryResultChanged is raised.
            ++_requestId;
            WebRequester.cancelRequests();
            ImageDownloadThrottler.Instance.Cancel();
            UnbindEvents();
            ViewModelFactory.CopyPropertiesUsingReflection(new QueryResultViewModel(), this);
            RequestState = RequestStates.None;
        }

        /// <summary>
        /// Back from a suspension: a query cut off while requesting runs again; otherwise what
        /// has not finished downloading goes on.
        /// </summary>
        public void Resume()
        {
            // The query is run again with the same Input. Because the builder's Input normally
            // still matches, its query modifications are kept. The returned task is not awaited.
            if (RequestState == RequestStates.Requesting)
            {
                var task = PerformQuery(Input);
                return;
            }
            // Rebinding is a no-op if the page is still bound. Pods still marked as requesting
            // skip a second async load.
            BindEvents();
            DownloadContent();
        }

        public RequestExpirationStatus GetExpirationStatus()
        {
            // Only an age strictly above SettingsConstants.MaxQueryAgeInMinutes counts as Expired;
            // the age is measured with DateTime.Now, the local clock.
            if ((DateTime.Now - QueryTime).TotalMinutes > SettingsConstants.MaxQueryAgeInMinutes)
            {
                return RequestExpirationStatus.Expired;
            }
            return RequestExpirationStatus.Valid;
        }

        #endregion

        #region Child events

        /// <summary>
        /// Guarded by IsBound, so repeated calls never add handlers twice.
        /// </summary>
        public void BindEvents()
        {
            if (IsBound) { return; }
            BindChildren(true);
            IsBound = true;
        }

        public void UnbindEvents()
        {
            if (!IsBound) { return; }
            BindChildren(false);
            IsBound = false;
        }

        /// <summary>
        /// One method serves both directions, so binding and unbinding always cover the same
        /// children. Only weather banners forward StateUpdated, though every banner gets
        /// BindEvents. QueryInformation is only subscribed to for did-you-mean, and Dispose
        /// releases it.
        /// </summary>
        private void BindChildren(bool bind)
        {
            foreach (var pod in Pods)
            {
                BindPod(pod, bind);
            }
            if (Assumptions != null)
            {
                foreach (var assumption in Assumptions)
                {
                    if (bind) { assumption.AssumptionSelected += Assumption_AssumptionSelected; assumption.BindEvents(); }
                    else { assumption.AssumptionSelected -= Assumption_AssumptionSelected; assumption.UnbindEvents(); }
                }
            }
            if (Banners != null)
            {
                foreach (var banner in Banners)
                {
                    var weather = banner as WeatherBannerViewModel;
                    if (bind) { if (weather != null) { weather.StateUpdated += Child_StateUpdated; } banner.BindEvents(); }
                    else { if (weather != null) { weather.StateUpdated -= Child_StateUpdated; } banner.UnbindEvents(); }
                }
            }
            if (Generalizations != null)
            {
                foreach (var generalization in Generalizations)
                {
                    if (bind) { generalization.GeneralizationSelected += Generalization_Selected; }
                    else { generalization.GeneralizationSelected -= Generalization_Selected; }
                }
            }
            if (NextSteps != null)
            {
                if (bind) { NextSteps.RelatedQuerySelected += Input_Selected; NextSteps.StateUpdated += Child_StateUpdated; NextSteps.BindEvents(); }
                else { NextSteps.RelatedQuerySelected -= Input_Selected; NextSteps.StateUpdated -= Child_StateUpdated; NextSteps.UnbindEvents(); }
            }
            if (QueryInformation != null)
            {
                if (bind) { QueryInformation.DidYouMeanSelected += Input_Selected; }
                else { QueryInformation.DidYouMeanSelected -= Input_Selected; }
            }
            if (ExamplePage != null)
            {
                if (bind) { ExamplePage.InputSelected += Input_Selected; ExamplePage.BindEvents(); }
                else { ExamplePage.InputSelected -= Input_Selected; ExamplePage.UnbindEvents(); }
            }
        }

        /// <summary>
        /// A pod forwards both its state changes and its image-map taps, and binds its own states
        /// and maps in turn.
        /// </summary>
        private void BindPod(PodViewModel pod, bool bind)
        {
            if (bind) { pod.StateUpdated += Child_StateUpdated; pod.InputSelected += Input_Selected; pod.BindEvents(); }
            else { pod.StateUpdated -= Child_StateUpdated; pod.InputSelected -= Input_Selected; pod.UnbindEvents(); }
        }

        /// <summary>
        /// The chosen value goes into the builder, after the others when the choice clears them,
        /// and the same input is asked again.
        /// </summary>
        private void Assumption_AssumptionSelected(object sender, AssumptionViewModelBase.AssumptionSelectedEventArgs e)
        {
            // Because the raised input equals the builder's Input, the next PerformQuery does not
            // clear the query modifications. The assumption added here is therefore sent with the
            // re-query.
            if (e.ShouldClearOtherAssumptions)
            {
                QueryBuilder.Instance.ClearAssumptions();
            }
            QueryBuilder.Instance.AddAssumption(e.AssumptionValue);
            if (e.ShouldPerformQuery)
            {
                RaiseQueryChanged(QueryBuilder.Instance.Input);
            }
        }

        private void Input_Selected(object sender, StringParameterEvent.StringParameterEventArgs e)
        {
            // Did-you-mean, related queries, example pages and pod image-map taps all end here as
            // a new input for the owner to run.
            RaiseQueryChanged(e.Value);
        }

        /// <summary>
        /// When the builder returns no URL, nothing changes and the generalization stays on offer.
        /// Otherwise it is removed and unsubscribed, so it can't be chosen twice. Its pods are then
        /// appended under the current request number, which a later query or Reset makes stale.
        /// </summary>
        private void Generalization_Selected(object sender, EventArgs e)
        {
            var generalization = sender as GeneralizationViewModel;
            Uri uri = QueryBuilder.Instance.BuildGeneralizationQuery(generalization.Url);
            if (uri == null)
            {
                return;
            }
            Generalizations.Remove(generalization);
            generalization.GeneralizationSelected -= Generalization_Selected;
            AddPods(new QueryResultRequester(uri, WebRequester.DefaultCancellationToken), _requestId);
        }

        /// <summary>
        /// Any child change counts as a change of the shown result.
        /// </summary>
        private void Child_StateUpdated(object sender)
        {
            RaiseStateUpdated();
        }

        #endregion

        /// <summary>
        /// Unbinds all children, including pods, then disposes the query information and next
        /// steps. The pods themselves are only unbound.
        /// </summary>
        public void Dispose()
        {
            UnbindEvents();
            if (QueryInformation != null)
            {
                QueryInformation.Dispose();
            }
            if (NextSteps != null)
            {
                NextSteps.Dispose();
            }
        }
    }
}
