using System;

using Windows.ApplicationModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Devices.Geolocation;
using System.Threading.Tasks;
using CyvaLor.WebCore;

namespace CyvaLor.Platform
{
    /// <summary>
    /// A general location services class- caches information for the app so that
    /// future accesses are faster
    /// </summary>
    public class Location
    {
        /// <summary>
        /// Locator object for Windows
        /// </summary>
        protected Geolocator locator;

        /// <summary>
        /// _continuousUpdating- backs the state if we are updating our position or not
        /// </summary>
        private bool _continuousUpdating;
        /// <summary>
        /// True while a position query is running
        /// </summary>
        private bool _queryInProgress;
        /// <summary>
        /// True if the location should be updated frequently, false otherwise
        /// </summary>
        public bool ContinuousUpdating
        {
            get
            {
                return _continuousUpdating;
            }
            set
            {
                // Assigning the value already held returns here, so a repeated true never adds a
                // second StatusChanged handler.
                if (_continuousUpdating == value)
                {
                    return;
                }
                _continuousUpdating = value;
                if (value)
                {
                    locator.StatusChanged += locator_StatusChanged;
                }
                else
                {
                    // Turning updating off detaches both handlers, so a PositionChanged handler
                    // attached on Ready is not left running.
                    locator.StatusChanged -= locator_StatusChanged;
                    locator.PositionChanged -= locator_PositionChanged;
                }
            }
        }

        /// <summary>
        /// The current location of the user
        /// </summary>
        public Geoposition CurrentLocation
        {
            get;
            set;
        }

        /// <summary>
        /// The "last set," the last time this position was set (local time)
        /// All assignments to CurrentLocation should also be mirrored by
        /// assignments to _lastSet
        /// To prevent errors, _lastSet is local and _queryInProgress is the flag that
        /// manages things
        /// </summary>
        private DateTime _lastSet = DateTime.MinValue;
        /// <summary>
        /// Creates a new Location object
        /// </summary>
        public Location()
        {
            locator = new Geolocator();
            locator.ReportInterval = (5 * 60) * 1000;//5 minutes is nice and large
            locator.DesiredAccuracy = PositionAccuracy.Default;
            // The field already starts false, so this assignment hits the early return and
            // subscribes nothing.
            ContinuousUpdating = false;//initalize our continous updating variable
            //initalize our cache so that we are not using invalid information
            CurrentLocation = null;
        }
        /// <summary>
        /// Updates the location information. Returns the cached position if a query
        /// is in progress, continous updating is on, or the position was set less
        /// than 5 minutes ago.
        /// </summary>
        public async Task<Geoposition> UpdatePositionInformation()
        {
            // The cached value is returned while updating is continuous, because PositionChanged
            // keeps it fresh. It is also returned for five minutes after the last set. Because
            // _lastSet starts at DateTime.MinValue, the first call always queries.
            if (_queryInProgress || ContinuousUpdating
            || (DateTime.Now - _lastSet).TotalMinutes < 5)
            {
                //The information that we are using should not be overwritten and we
                //do not need to update it
                return CurrentLocation;
            }
            try
            {
                // Set before the await, so a second call made while this one is suspended returns
                // the cache instead of starting another query.
                _queryInProgress = true;
                CurrentLocation = await locator.GetGeopositionAsync();
                // Stamped only after a successful fetch, so a failed query never starts the
                // five-minute window.
                _lastSet = DateTime.Now;
            }
            catch (Exception)//if something fails, say geolocation is unavailiable, fail out
            {
                // On failure the cache is cleared and _lastSet reset, so the next call queries
                // again instead of waiting five minutes.
                CurrentLocation = null;
                _lastSet = DateTime.MinValue;
                return null;
            }
            finally
            {
                // Cleared on every exit path, including the early return in the catch, so a
                // failure never blocks later queries.
                _queryInProgress = false;
            }
            return CurrentLocation;
        }
        /// <summary>
        /// Private method for updating the new location based on new locations
        /// </summary>
        private void locator_PositionChanged(Geolocator sender, PositionChangedEventArgs args)
        {
            // Runs only while PositionChanged is attached, and it keeps _lastSet in step with
            // CurrentLocation.
            CurrentLocation = args.Position;//set location information to stored
            _lastSet = DateTime.Now;//update lastset to now
        }
        /// <summary>
        /// Updates the app state when we are being continiously updated or not
        /// </summary>
        private void locator_StatusChanged(Geolocator sender, StatusChangedEventArgs args)
        {
            if (args.Status == PositionStatus.Ready && ContinuousUpdating)
            {
                // PositionChanged is attached only once the locator reports Ready. Removing it
                // first keeps repeated Ready reports from stacking handlers.
                locator.PositionChanged -= locator_PositionChanged;
                locator.PositionChanged += locator_PositionChanged;//the event should be
                return;//added on ,ready
            }
            //if the position is no longer available
            if (!ContinuousUpdating || args.Status == PositionStatus.NotAvailable)
            {
                // Removing a handler that is not attached does nothing, so this is harmless when
                // Ready was never reached.
                locator.PositionChanged -= locator_PositionChanged;
                //Stop listening for positions and clear the position used for queries
                QueryBuilder.Instance.LatLong = "";
            }
        }
    }
}
