/*
 * Plain data classes that Newtonsoft.Json fills from, or writes to, the order API's JSON.
 * LogicaCliente reads manager lists, shops and products into them. It also sends LogicaPedir as
 * the body of both order posts and reads LogicaRespuestaMail back.
 */
using System.Collections.Generic;

namespace lentiAPP.Logica
{
    // The JSON bodies of the shop server's order API; property names are the JSON keys.
    public class LogicaGestores
    {
        public string email { get; set; }
        public string nombre { get; set; }
    }

    public class LogicaOpticaGestor
    {
        public List<string> opticas { get; set; }
    }

    public class LogicaProductosGestor
    {
        public string nombreGestor { get; set; }
        public List<string> productos { get; set; }
    }

    /// <summary>
    /// It has no properties, so each element of ProductosPedirCliente is written as an empty JSON
    /// object.
    /// </summary>
    public class LogicaProductosCantidad
    {
    }

    public class LogicaPedir
    {
        public string email { get; set; }
        public string nombreGestor { get; set; }
        public string emailCliente { get; set; }
        public string direccionUsage { get; set; }
        public string nombreUsuario { get; set; }
        public string apellidoUsuario { get; set; }
        public string telefono { get; set; }
        public string cantidad { get; set; }
        public string fecha { get; set; }
        public string estado { get; set; }
        /// <summary>
        /// The receiving server reads "1" as consent to commercial messages and any other value as
        /// no.
        /// </summary>
        public string Comunicaciones { get; set; }
        public string LatOptica { get; set; }
        public string LngOptica { get; set; }
        public List<LogicaProductosCantidad> ProductosPedirCliente { get; set; }
        public List<string> ListadoProductosGestorOtros { get; set; }
        public List<string> ListadoProductosIDOtros { get; set; }
        public string motivopedido { get; set; }
        public string motivopedidoID { get; set; }
    }

    /// <summary>
    /// The server's answer to an order: whether it sent the mail to the manager.
    /// </summary>
    public class LogicaRespuestaMail
    {
        /// <summary>
        /// An answer that lacks one of these keys leaves that flag at false, so an unsent mail and
        /// a missing key look the same.
        /// </summary>
        public bool bolMailgestorreponer { get; set; }
        public bool bolMailgestorvaciar { get; set; }

        public bool getBolMailgestorreponer()
        {
            return bolMailgestorreponer;
        }

        public bool getBolMailgestorvaciar()
        {
            return bolMailgestorvaciar;
        }
    }
}
