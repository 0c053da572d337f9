// Stand-in for the shop's web server, which these machines cannot reach: the PHP form mailer
// (form/lentiapp.php) and the REST API of the order page (credencial.UrlServidor + path). It runs
// in-process on 127.0.0.1 and answers whatever host a request names, since the phone stand-in and
// the tests send all HTTP to it as their proxy. Its managers come from datos.json. It "sends" a mail
// by printing it and keeping it in Buzon.
using System.Net;
using System.Text.Json;

namespace Servidor;

public record Correo(string Para, string De, string Asunto, string Cuerpo);

public class Gestor
{
    public string Email { get; set; }
    public string Nombre { get; set; }
    public List<string> Opticas { get; set; }
    public List<string> Productos { get; set; }
}

// The order as the app's LogicaPedir sends it.
public class Pedido
{
    public string Email { get; set; }
    public string EmailCliente { get; set; }
    public string DireccionUsage { get; set; }
    public string NombreUsuario { get; set; }
    public string ApellidoUsuario { get; set; }
    public string Telefono { get; set; }
    public string Fecha { get; set; }
    public string Comunicaciones { get; set; }
    public string LatOptica { get; set; }
    public string LngOptica { get; set; }
    public List<string> ListadoProductosGestorOtros { get; set; }
    public List<string> ListadoProductosIDOtros { get; set; }
    public string Motivopedido { get; set; }
    public string MotivopedidoID { get; set; }
}

public sealed class ServidorTienda : IAsyncDisposable
{
    static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    readonly WebApplication app;
    readonly List<Gestor> gestores;
    readonly List<Correo> buzon = new();

    ServidorTienda(WebApplication app, List<Gestor> gestores)
    {
        this.app = app;
        this.gestores = gestores;
    }

    /// <summary>Where the server listens, as "http://127.0.0.1:port".</summary>
    public string Direccion => app.Urls.First();

    /// <summary>The mails sent so far, oldest first.</summary>
    public List<Correo> Buzon
    {
        get { lock (buzon) return buzon.ToList(); }
    }

    public static async Task<ServidorTienda> IniciarAsync()
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, 0));
        var datos = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json"));
        var servidor = new ServidorTienda(builder.Build(), JsonSerializer.Deserialize<List<Gestor>>(datos, Json));
        servidor.app.Run(servidor.Atender);
        await servidor.app.StartAsync();
        return servidor;
    }

    // Requests are told apart by the last segment of their path, whatever comes before it.
    async Task Atender(HttpContext ctx)
    {
        var ruta = ctx.Request.Path.Value ?? "";
        var query = ctx.Request.Query;
        var gestor = gestores.FirstOrDefault(g => g.Email == query["email"]);
        switch (ctx.Request.Method + " " + ruta.Substring(ruta.LastIndexOf('/') + 1))
        {
            case "GET lentiapp.php":
                string de = query["from"], para = query["email"];
                if (string.IsNullOrEmpty(de) || string.IsNullOrEmpty(para))
                {
                    ctx.Response.StatusCode = 400;
                    await ctx.Response.WriteAsync("<html><body>Faltan el remitente o el destinatario</body></html>");
                    return;
                }
                Enviar(new Correo(para, de, query["subject"], query["body"]));
                ctx.Response.ContentType = "text/html; charset=utf-8";
                await ctx.Response.WriteAsync("<html><body>Mensaje enviado</body></html>");
                return;
            case "GET gestores":
                await ctx.Response.WriteAsJsonAsync(gestores.Select(g => new { email = g.Email, nombre = g.Nombre }), Json);
                return;
            case "GET opticagestor" when gestor != null:
                await ctx.Response.WriteAsJsonAsync(new { opticas = gestor.Opticas }, Json);
                return;
            case "GET productogestor" when gestor != null:
                await ctx.Response.WriteAsJsonAsync(new { nombreGestor = gestor.Nombre, productos = gestor.Productos }, Json);
                return;
            case "POST bolmailgestorreponer":
                var reponer = await ctx.Request.ReadFromJsonAsync<Pedido>(Json);
                await ctx.Response.WriteAsJsonAsync(new { bolMailgestorreponer = EnviarPedido(reponer, false) }, Json);
                return;
            case "POST bolmailgestorvaciar":
                var vaciar = await ctx.Request.ReadFromJsonAsync<Pedido>(Json);
                await ctx.Response.WriteAsJsonAsync(new { bolMailgestorvaciar = EnviarPedido(vaciar, true) }, Json);
                return;
            default:
                ctx.Response.StatusCode = 404;
                return;
        }
    }

    // Mails the order to its manager; false when the manager is not one of this server's.
    bool EnviarPedido(Pedido p, bool vaciar)
    {
        if (!gestores.Any(g => g.Email == p.Email))
            return false;
        string H(string texto) => WebUtility.HtmlEncode(texto ?? "");
        var cuerpo = "<p><b>Nombre y Apellidos: </b>" + H(p.NombreUsuario) + " " + H(p.ApellidoUsuario) +
            "<p><b>Dirección: </b>" + H(p.DireccionUsage) +
            "<p><b>Email: </b>" + H(p.EmailCliente) +
            "<p><b>Teléfono: </b>" + H(p.Telefono) +
            "<p><b>Comunicaciones comerciales: </b>" + (p.Comunicaciones == "1" ? "Sí" : "No") +
            "<p><b>Fecha: </b>" + H(p.Fecha) +
            "<p><b>Ubicación: </b>" + H(p.LatOptica) + ", " + H(p.LngOptica);
        if (vaciar)
            cuerpo += "<p><b>Motivo: </b>" + H(p.Motivopedido) + " (" + H(p.MotivopedidoID) + ")" +
                "<p><b>Productos: </b>" + H(string.Join(", ", p.ListadoProductosGestorOtros ?? new())) +
                "<p><b>Referencias: </b>" + H(string.Join(", ", p.ListadoProductosIDOtros ?? new()));
        Enviar(new Correo(p.Email, p.EmailCliente, vaciar ? "Pedido de vaciado de lentillas" : "Pedido de reposición de lentillas", cuerpo));
        return true;
    }

    void Enviar(Correo correo)
    {
        lock (buzon)
            buzon.Add(correo);
        Console.WriteLine($"[mail] to {correo.Para} from {correo.De} subject {correo.Asunto}");
        Console.WriteLine(correo.Cuerpo);
    }

    public ValueTask DisposeAsync() => app.DisposeAsync();
}
