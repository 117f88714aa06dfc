// Stand-in for Plugin.Geolocator: the headless phone stands at TORSATRO_LAT/TORSATRO_LON (default 28.61, 77.21).
using System;
using System.Globalization;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator.Abstractions
{
    public class Position
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface IGeolocator
    {
        double DesiredAccuracy { get; set; }
        Task<Position> GetPositionAsync();
    }
}

namespace Plugin.Geolocator
{
    class GeolocatorImplementation : IGeolocator
    {
        public double DesiredAccuracy { get; set; } = 100;

        /// <summary>
        /// Unlike the plugin, which asks the location service and may fail or time out, this
        /// answers at once.
        /// </summary>
        public Task<Position> GetPositionAsync() =>
            Task.FromResult(new Position { Latitude = Read("TORSATRO_LAT", 28.61), Longitude = Read("TORSATRO_LON", 77.21) });

        static double Read(string name, double fallback) =>
            double.TryParse(Environment.GetEnvironmentVariable(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;
    }

    public static class CrossGeolocator
    {
        public static IGeolocator Current { get; } = new GeolocatorImplementation();
    }
}
