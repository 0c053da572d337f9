// Stand-in for the phone's features behind Xamarin.Essentials (maps app, dialer, mail app,
// location), loaded in place of the package's reference assembly, which only throws off a phone.
// It holds the types and members that src/ calls, with the package's signatures. Nothing is opened:
// each action is printed as "[device] ..." and recorded in Dispositivo.Acciones.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Dispositivo
    {
        public static List<string> Acciones { get; } = new List<string>();

        internal static void Registrar(string accion)
        {
            Acciones.Add(accion);
            Console.WriteLine("[device] " + accion);
        }
    }

    public static class Launcher
    {
        // The stand-in phone has no app of its own URI scheme, such as Google Maps.
        public static Task<bool> CanOpenAsync(string uri)
        {
            return Task.FromResult(false);
        }

        public static Task OpenAsync(string uri)
        {
            Dispositivo.Registrar("abrir " + uri);
            return Task.CompletedTask;
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            Dispositivo.Registrar(string.Format(CultureInfo.InvariantCulture, "mapa {0},{1} {2}", latitude, longitude, options?.Name));
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public List<string> To { get; set; }
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            Dispositivo.Registrar("correo nuevo a " + string.Join(", ", message.To ?? new List<string>()));
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Dispositivo.Registrar("llamar " + number);
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public static class Geolocation
    {
        /// <summary>
        /// The mock location set in LENTIAPP_UBICACION as "lat,lng", as on an emulator; null when
        /// it is unset.
        /// </summary>
        public static Task<Location> GetLocationAsync()
        {
            var ubicacion = Environment.GetEnvironmentVariable("LENTIAPP_UBICACION");
            Dispositivo.Registrar("ubicación " + (string.IsNullOrEmpty(ubicacion) ? "ninguna" : ubicacion));
            if (string.IsNullOrEmpty(ubicacion))
                return Task.FromResult<Location>(null);
            var partes = ubicacion.Split(',');
            return Task.FromResult(new Location(double.Parse(partes[0], CultureInfo.InvariantCulture), double.Parse(partes[1], CultureInfo.InvariantCulture)));
        }
    }
}
