/*
 * Holds application-wide static settings as public fields: email sender, recipient and contact
 * addresses, a password, two subject lines, a server base URL and a phone number.
 */
namespace LentiAPP.Models
{
    public class credencial
    {
        public credencial() { }

        public static string FromEmail = "app@empresa.example";
        public static string Pass = "EMAIL_PASSWORD_PLACEHOLDER";
        public static string ToEmail = "pedidos@empresa.example";
        public static string AsuntoLentillas = "Pedido de reposición";
        public static string AsuntoCitas = "Solicitud de cita";
        public static string EmailContacto = "info@empresa.example";
        public static string UrlServidor = "http://api.empresa.example/lentiapp/";

        public static int Phone = 900000000;
    }
}
