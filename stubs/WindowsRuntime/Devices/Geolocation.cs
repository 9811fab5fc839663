// Stand-in for Windows.Devices.Geolocation: the position comes from $WINRT_POSITION ("lat,long"); unset means access denied.
using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Windows.Devices.Geolocation
{
    public enum PositionAccuracy { Default = 0 }

    public enum PositionStatus { Ready = 0, NotAvailable = 5 }

    public struct BasicGeoposition
    {
        public double Latitude;
        public double Longitude;
    }

    public sealed class Geopoint
    {
        internal Geopoint(BasicGeoposition position) { Position = position; }
        public BasicGeoposition Position { get; }
    }

    public sealed class Geocoordinate
    {
        internal Geocoordinate(Geopoint point) { Point = point; }
        public Geopoint Point { get; }
    }

    public sealed class Geoposition
    {
        internal Geoposition(Geocoordinate coordinate) { Coordinate = coordinate; }
        public Geocoordinate Coordinate { get; }
    }

    public sealed class PositionChangedEventArgs
    {
        public Geoposition Position { get; internal set; }
    }

    public sealed class StatusChangedEventArgs
    {
        public PositionStatus Status { get; internal set; }
    }

    public sealed class Geolocator
    {
        public uint ReportInterval { get; set; }
        public PositionAccuracy DesiredAccuracy { get; set; }

        /// <summary>
        /// StatusChanged and PositionChanged are never raised in this stub, and ReportInterval and
        /// DesiredAccuracy are stored but never read, unlike Windows, where the Geolocator raises
        /// these events as its status and position change.
        /// </summary>
        public event TypedEventHandler<Geolocator, StatusChangedEventArgs> StatusChanged;
        public event TypedEventHandler<Geolocator, PositionChangedEventArgs> PositionChanged;

        public IAsyncOperation<Geoposition> GetGeopositionAsync() =>
            AsyncInfo.Run(ct =>
            {
                string value = Environment.GetEnvironmentVariable("WINRT_POSITION");
                if (string.IsNullOrEmpty(value))
                {
                    throw new UnauthorizedAccessException("Access is denied.");
                }
                string[] parts = value.Split(',');
                var position = new BasicGeoposition
                {
                    Latitude = double.Parse(parts[0], CultureInfo.InvariantCulture),
                    Longitude = double.Parse(parts[1], CultureInfo.InvariantCulture)
                };
                return Task.FromResult(new Geoposition(new Geocoordinate(new Geopoint(position))));
            });
    }
}
