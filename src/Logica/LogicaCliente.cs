/*
 * Wraps the shop server's order API in typed calls. Each public method builds a path relative to
 * credencial.UrlServidor and sends it through the one HttpClient this instance holds. Leer then
 * turns the answer into the requested type. GET requests carry the manager's email in the query,
 * and POST requests carry an order as JSON.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using LentiAPP.Models;
using Newtonsoft.Json;

namespace lentiAPP.Logica
{
    /// <summary>
    /// Client of the shop server's order API at credencial.UrlServidor. An unknown manager (404)
    /// comes back as null; any other failed answer throws.
    /// </summary>
    public class LogicaCliente
    {
        private readonly HttpClient http = new HttpClient();

        public Task<List<LogicaGestores>> GetGestoresAsync()
        {
            return Get<List<LogicaGestores>>("gestores");
        }

        public Task<LogicaOpticaGestor> GetOpticaGestorAsync(string email)
        {
            // The email is escaped so that an address containing '+' or '&' stays one query value
            // and is not read as a space or as a new parameter.
            return Get<LogicaOpticaGestor>("opticagestor?email=" + Uri.EscapeDataString(email));
        }

        public Task<LogicaProductosGestor> GetProductoGestorAsync(string email)
        {
            return Get<LogicaProductosGestor>("productogestor?email=" + Uri.EscapeDataString(email));
        }

        public Task<LogicaRespuestaMail> PostBolMailgestorreponerAsync(LogicaPedir pedido)
        {
            return Post<LogicaRespuestaMail>("bolmailgestorreponer", pedido);
        }

        public Task<LogicaRespuestaMail> PostBolMailgestorvaciarAsync(LogicaPedir pedido)
        {
            return Post<LogicaRespuestaMail>("bolmailgestorvaciar", pedido);
        }

        private async Task<T> Get<T>(string ruta) where T : class
        {
            return await Leer<T>(await http.GetAsync(credencial.UrlServidor + ruta));
        }

        private async Task<T> Post<T>(string ruta, object cuerpo) where T : class
        {
            // Newtonsoft writes the object's property names as the JSON keys, so LogicaPedir's
            // names are exactly what the server reads.
            var contenido = new StringContent(JsonConvert.SerializeObject(cuerpo), Encoding.UTF8, "application/json");
            return await Leer<T>(await http.PostAsync(credencial.UrlServidor + ruta, contenido));
        }

        private static async Task<T> Leer<T>(HttpResponseMessage respuesta) where T : class
        {
            // 404 is tested before EnsureSuccessStatusCode, which would otherwise throw on it like
            // any other failure.
            if (respuesta.StatusCode == HttpStatusCode.NotFound)
                return null;
            respuesta.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<T>(await respuesta.Content.ReadAsStringAsync());
        }
    }
}
