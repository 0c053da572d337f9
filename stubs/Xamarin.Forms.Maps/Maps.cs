// Stand-in for the Xamarin.Forms.Maps package, which the registry does not serve: only the members
// that src/ calls. Nothing is drawn and nothing is kept.
namespace Xamarin.Forms.Maps
{
    public class Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }
}
