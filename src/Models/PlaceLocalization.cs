namespace LentiAPP.Models
{
    // Esta clase contiene locación de interés junto a unos viewports
    public class Geometry
    {
        /// <summary>
        /// Property names are lowercase, matching the JSON keys they are meant to bind.
        /// </summary>
        public Location location { get; set; }
        public Viewport viewport { get; set; }
    }

    public class Location
    {
        // Atributos
        public float lat { get; set; }
        public float lng { get; set; }
        /// <summary>
        /// The constructor's values go into these private fields. It never sets lat or lng.
        /// </summary>
        private double v1;
        private double v2;

        // Constructor
        public Location(double v1, double v2)
        {
            this.v1 = v1;
            this.v2 = v2;
        }
    }

    public class Viewport
    {
        /// <summary>
        /// The two corners bound the viewport. Both types are declared below.
        /// </summary>
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    public class Northeast
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }

    public class Southwest
    {
        public float lat { get; set; }
        public float lng { get; set; }
    }
}
