/*
 * Banner view model for a weather pod whose image and state choices come from web queries. When a
 * state is selected in States, the handler records it with the query builder, requests a new
 * banner for this pod's ID, builds a view model from the result, copies its properties across and
 * starts the image download. IsRequesting and DownloadComplete track progress, and StateUpdated
 * fires when the request ends, whether it succeeded or not. BindEvents and UnbindEvents cascade to
 * the image and states and return early when IsBound already matches.
 */
using CyvaLor.Components.Pods.Banners;
using CyvaLor.Components.Pods.States;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.WebCore;
using Windows.UI.Xaml;
using System;

namespace CyvaLor.ViewModels
{
    public class WeatherBannerViewModel : BannerViewModel
    {
        public event UpdateStateEvent.StateUpdatedEventHandler StateUpdated;

        /// <summary>
        /// Passes this instance as the only argument and does nothing without subscribers.
        /// </summary>
        protected void RaiseStateUpdated()
        {
            if (StateUpdated != null) { StateUpdated(this); }
        }

        protected string _title;
        public string Title
        {
            get { return _title; }
            set { SetBackingFieldAndNotify(ref _title, value); }
        }

        protected string _id;
        public string ID
        {
            get { return _id; }
            set { SetBackingFieldAndNotify(ref _id, value); }
        }

        protected ImageViewModel _image;
        public ImageViewModel Image 
        {
            get { return _image; }
            set { SetBackingFieldAndNotify(ref _image, value); }
        }

        protected StatesViewModel _states = new StatesViewModel();
        public StatesViewModel States {
            get { return _states; }
            // Unbind from the old States before the swap and bind to the new one after, when this
            // view model is bound. Otherwise the old instance keeps calling StateQuery, or the new
            // one never does; an unbound one is subscribed by BindEvents.
            set {
                UnbindStateEvents();
                SetBackingFieldAndNotify(ref _states, value);
                if (IsBound) { BindStateEvents(); }
            }
        }

        /// <summary>
        /// Starts true, so a banner that never ran a state query counts as loaded once its image
        /// is.
        /// </summary>
        protected bool _downloadComplete = true;
        public bool DownloadComplete
        {
            get { return _downloadComplete; }
            set { SetBackingFieldAndNotify(ref _downloadComplete, value); }
        }

        protected bool _isRequesting;
        /// <summary>
        /// Transient request flag, kept out of XML serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsRequesting
        {
            get { return _isRequesting; }
            set { SetBackingFieldAndNotify(ref _isRequesting, value); }
        }

        /// <summary>
        /// Subscribes only this object's StateSelected handler; BindEvents binds the states' own
        /// events separately.
        /// </summary>
        protected void BindStateEvents() {
            if (States == null) { return; }

            States.StateSelected += States_StateSelected;
        }

        protected void UnbindStateEvents() {
            if (States == null) { return; }

            States.StateSelected -= States_StateSelected;
        }

        public override void BindEvents()
        {
            // The early return keeps handlers from being subscribed twice.
            if (IsBound) { return;}
            base.BindEvents();

            BindStateEvents();

            if (Image != null) { Image.BindEvents(); }
            if (States != null) { States.BindEvents(); }
        }

        public override void UnbindEvents()
        {
            // The early return keeps a second unbind from running again.
            if (!IsBound) { return; }
            base.UnbindEvents();

            UnbindStateEvents();

            if (Image != null) { Image.UnbindEvents(); }
            if (States != null) { States.UnbindEvents(); }
        }

        private void States_StateSelected(object sender, StatesViewModel.StateSelectedEventArgs e)
        {
            StateQuery(e.State);
        }

        /// <summary>
        /// Callers cannot await this method; they learn that a query has ended only through
        /// StateUpdated.
        /// </summary>
        private async void StateQuery(State s) {
            try
            {
                // Both flags are set first, so bound UI shows a pending request before any network
                // work.
                IsRequesting = true;
                DownloadComplete = false;

                //add the state params
                WebCore.QueryBuilder.Instance.AddPodState(ID, s);

                //build the query
                Uri query = WebCore.QueryBuilder.Instance.BuildQueryForPod(ID);

                //log
                SystemLog.Instance.Write("state query with url: " + query.AbsoluteUri, "WeatherBannerViewModel");

                // Failures of the request or download are swallowed here; DownloadComplete then
                // stays false, while the finally block still clears IsRequesting and raises
                // StateUpdated.
                try
                {
                    //build the requester
                    BannerRequester requester = new BannerRequester(query, Type);

                    //download the result
                    Banner finalResult = await requester.performQuery();

                    // A null result or a banner of another type leaves this view model's data
                    // unchanged.
                    if (finalResult != null && finalResult is WeatherBanner)
                    {
                        WeatherBanner wb = finalResult as WeatherBanner;
                        WeatherBannerViewModel viewModel = ViewModelFactory.CreateViewModel(wb);
                        ViewModelFactory.CopyPropertiesUsingReflection(viewModel, this);
                        // The copied image is a new one, not yet downloaded.
                        Download();
                    }

                    DownloadComplete = true;

                }
                catch (Exception) { }
            }
            finally
            {
                // Runs on every exit path, so the request flag is always cleared and listeners
                // always hear that the query ended.
                IsRequesting = false;
                RaiseStateUpdated();
            }
        }

        public override void Dispose()
        {
            // Disposal consists of unbinding events, which also cascades to the image and states.
            UnbindEvents();
        }

        public override void Download()
        {
            if (Image != null) { Image.Download(); }
        }

        public override bool HasCompletedLoadingStructure()
        {
            // Structure counts as incomplete until an image exists; after that the image decides.
            if (Image == null) { return false; }

            return Image.HasCompletedLoadingStructure();
        }

        public override bool HasCompletedLoadingContent()
        {
            // Content counts as loaded only when no state query is pending and the image reports
            // its content loaded.
            return DownloadComplete == true && Image != null && Image.HasCompletedLoadingContent();
        }
    }
}
