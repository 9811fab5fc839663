/*
 * Holds the follow-up material for a query: a related-queries view model fetched from RelatedURL,
 * plus sources, sidebar links and the query time. ProcessRelatedQueries fetches and converts
 * related queries. It then either installs a new RelatedQueriesViewModel or merges into the
 * current one, and raises StateUpdated. BindEvents and UnbindEvents attach a handler that
 * re-raises the child's RelatedQuerySelected event as this object's own, with IsBound preventing a
 * second subscription. Dispose detaches that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using CyvaLor.Components.Extras;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.WebCore;
using System.Xml.Serialization;

namespace CyvaLor.ViewModels
{
    public class NextStepsViewModel : ObservableObject, IDisposable, IEventBinder
    {
        #region Properties

        /// <summary>
        /// Starts empty rather than null; ProcessRelatedQueries treats null and empty alike as
        /// nothing to fetch.
        /// </summary>
        private string _relatedUrl = "";
        public string RelatedURL
        {
            get { return this._relatedUrl; }
            set { SetBackingFieldAndNotify(ref this._relatedUrl, value); }
        }
        private RelatedQueriesViewModel _relatedQueries;
        public RelatedQueriesViewModel RelatedQueries
        {
            get { return this._relatedQueries; }
            set { SetBackingFieldAndNotify(ref this._relatedQueries, value); }
        }

        private ObservableCollection<SourceViewModel> _sources;
        public ObservableCollection<SourceViewModel> Sources
        {
            get { return this._sources; }
            set { SetBackingFieldAndNotify(ref this._sources, value); }
        }

        private ObservableCollection<SidebarLinkViewModel> _sidebarLinks;
        public ObservableCollection<SidebarLinkViewModel> SidebarLinks
        {
            get { return this._sidebarLinks; }
            set { SetBackingFieldAndNotify(ref this._sidebarLinks, value); }
        }
        private DateTime _queryTime;
        public DateTime QueryTime
        {
            get { return _queryTime; }
            set { SetBackingFieldAndNotify(ref _queryTime, value); }
        }
        #endregion

        /// <summary>
        /// Declared async void, so callers cannot await completion or observe errors; completion is
        /// signalled only through StateUpdated. Nothing happens unless a URL is set and
        /// QueryBuilder.Instance.RelatedQueries is enabled.
        /// </summary>
        public async void ProcessRelatedQueries(CancellationToken token)
        {
            if (!(string.IsNullOrEmpty(this.RelatedURL)) && QueryBuilder.Instance.RelatedQueries)
            {
                try
                {
                    RelatedQueryRequester rqr = new RelatedQueryRequester(token);
                    rqr.Url = new Uri(this.RelatedURL);
                    // Cleared before the await, so a repeated call while the request is in flight
                    // finds no URL and returns at once; each URL is requested only once.
                    RelatedURL = null;
                    List<RelatedQuery> queries = await rqr.performQuery();
                    RelatedQueriesViewModel result = ViewModelFactory.CreateViewModel(queries);
                    // When a view model already exists, the new entries go through MergeLists into
                    // its list instead of replacing it. The existing instance and its forwarding
                    // subscription therefore stay in place.
                    if (result != null && RelatedQueries != null)
                    {
                        Core.Utilities.MergeLists(result.RelatedQueries, RelatedQueries.RelatedQueries);
                    }
                    else if (result != null) {
                        RelatedQueries = result;
                        // Only a newly assigned instance needs the forwarding handler, since
                        // nothing has subscribed to it yet; while unbound, BindEvents adds it.
                        if (IsBound)
                        {
                            BindRelatedQueriesEvents();
                        }
                    }

                    // Also raised when the factory returned null and nothing changed.
                    RaiseStateUpdated();
                }
                catch (Exception)
                {
                }
            }
        }
        #region Events

        #region RelatedQuerySelected

        public event StringParameterEvent.StringParameterEventHandler RelatedQuerySelected;

        #endregion

        #region StateUpdated

        public event UpdateStateEvent.StateUpdatedEventHandler StateUpdated;

        /// <summary>
        /// Passes only the sender; subscribers read the new state from this object's properties.
        /// </summary>
        protected void RaiseStateUpdated()
        {
            if (this.StateUpdated != null)
            {
                this.StateUpdated(this);
            }
        }
        #endregion

        #endregion

        #region Constructors and Tear-down

        public NextStepsViewModel()
		{

		}

        #endregion

        #region Events

        #region RelatedQueries

        private void BindRelatedQueriesEvents()
        {
            // RelatedQueries stays null until the first fetch that yields a view model, so both
            // bind and unbind must tolerate it.
            if (RelatedQueries != null)
            {
                this.RelatedQueries.RelatedQuerySelected += this.RelatedQueries_RelatedQuerySelected;
            }
        }

        private void UnbindRelatedQueriesEvents()
        {
            if (RelatedQueries != null)
            {
                RelatedQueries.RelatedQuerySelected -= this.RelatedQueries_RelatedQuerySelected;
            }
        }

	    #endregion
        public void BindEvents()
        {
            // Keeps the handler from being added twice, which would forward each selection twice.
            if (IsBound)
            {
                return;
            }

            BindRelatedQueriesEvents();

            IsBound = true;
        }

        public void UnbindEvents()
        {
            if (!IsBound)
            {
                return;
            }

            UnbindRelatedQueriesEvents();

            IsBound = false;
        }

        /// <summary>
        /// Forwards the original sender, so listeners see the RelatedQueriesViewModel as the source
        /// rather than this object.
        /// </summary>
        private void RelatedQueries_RelatedQuerySelected(object sender, StringParameterEvent.StringParameterEventArgs e)
        {
            if (this.RelatedQuerySelected != null)
            {
                this.RelatedQuerySelected(sender, e);
            }
        }

        /// <summary>
        /// Kept out of XML serialization because it describes runtime subscriptions only.
        /// </summary>
        [XmlIgnore]
        public bool IsBound { get; set; }

	    #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes the forwarding handler from the current RelatedQueries; IsBound is left
        /// unchanged.
        /// </summary>
        public void Dispose()
        {
            UnbindRelatedQueriesEvents();
        }

        #endregion
    }
}
