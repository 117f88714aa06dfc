// Stand-in for Xamarin.Forms.Maps (no served package): Position and a Geocoder with no geocoding service behind it.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Forms.Maps
{
    public struct Position
    {
        public Position(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class Geocoder
    {
        // No geocoding service here: no address is found for any position.
        public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position) => Task.FromResult(Enumerable.Empty<string>());
    }
}
