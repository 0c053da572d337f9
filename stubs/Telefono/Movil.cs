// Stand-in for the phone that hosts the app: it plays the Xamarin.Forms platform, without rendering
// anything. It runs one UI loop thread, creates App, prints what the screen would show ([screen],
// [alert], [web]) and takes the user's taps and typing as text commands (Ejecutar; see README).
// It starts the shop server stand-in in-process and sends all HTTP to it as proxy.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using LentiAPP;
using Servidor;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Telefono;

public sealed class Movil
{
    static readonly object candado = new();
    static readonly HttpClient navegador = new();
    static BucleUI bucle;
    static Movil actual;

    List<Page> enPantalla = new();

    public static ServidorTienda Servidor { get; private set; }
    public App App { get; private set; }
    public List<string> Alertas { get; } = new();
    public List<string> Web { get; } = new();

    /// <summary>The page on screen.</summary>
    public Page Pantalla => enPantalla.LastOrDefault();

    /// <summary>
    /// Starts a new App on the phone; the platform and the server start with the first one.
    /// </summary>
    public static Movil Arrancar()
    {
        lock (candado)
        {
            if (bucle == null)
            {
                Servidor = ServidorTienda.IniciarAsync().GetAwaiter().GetResult();
                HttpClient.DefaultProxy = new WebProxy(Servidor.Direccion);
                bucle = new BucleUI(() => actual?.ComprobarPantalla());
                Device.PlatformServices = new ServiciosPlataforma(bucle);
                Device.Info = new InfoDispositivo();
                DependencyService.Register<ISystemResourcesProvider, RecursosSistema>();
                MessagingCenter.Subscribe<Page, AlertArguments>(bucle, Page.AlertSignalName, (pagina, alerta) => actual.Alertar(alerta));
            }
        }
        var telefono = new Movil();
        actual = telefono;
        bucle.Invocar(() => telefono.App = new App());
        return telefono;
    }

    /// <summary>Runs one command line: show, tap, type, pick, check, menu, back or wait.</summary>
    public void Ejecutar(string linea)
    {
        var partes = linea.Trim().Split(' ', 2);
        if (partes[0] == "")
            return;
        Console.WriteLine("> " + linea.Trim());
        var resto = partes.Length > 1 ? partes[1] : "";
        try
        {
            if (partes[0] == "wait")
                Thread.Sleep(TimeSpan.FromSeconds(double.Parse(resto, CultureInfo.InvariantCulture)));
            else
                bucle.Invocar(() => Orden(partes[0], resto));
        }
        catch (OrdenInvalida e)
        {
            Console.WriteLine("[phone] " + e.Message);
        }
        catch (Exception e)
        {
            Console.WriteLine("[error] " + e);
        }
    }

    void Orden(string orden, string resto)
    {
        var pagina = Pantalla;
        var nombreYTexto = resto.Split(' ', 2);
        var texto = nombreYTexto.Length > 1 ? nombreYTexto[1] : "";
        switch (orden)
        {
            case "show":
                Mostrar(pagina);
                break;
            case "tap":
                Tocar(Buscar(pagina, resto), resto);
                break;
            case "type":
                ((Entry)Buscar(pagina, nombreYTexto[0])).Text = texto;
                break;
            case "pick":
                ((Picker)Buscar(pagina, nombreYTexto[0])).SelectedIndex = int.Parse(texto);
                break;
            case "check":
                var casilla = (CheckBox)Buscar(pagina, resto);
                casilla.IsChecked = !casilla.IsChecked;
                break;
            case "menu":
                var menu = enPantalla.OfType<FlyoutPage>().LastOrDefault() ?? throw new OrdenInvalida("no hay menú en pantalla");
                menu.IsPresented = true;
                break;
            case "back":
                var modales = App.MainPage.Navigation.ModalStack;
                if (!(modales.LastOrDefault() ?? App.MainPage).SendBackButtonPressed() && modales.Count > 0)
                    App.MainPage.Navigation.PopModalAsync();
                break;
            default:
                throw new OrdenInvalida("orden desconocida: " + orden);
        }
    }

    static void Tocar(View vista, string nombre)
    {
        if (vista is Button boton)
            boton.SendClicked();
        else if (vista is ImageButton imagen)
            imagen.SendClicked();
        else
            (vista.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() ?? throw new OrdenInvalida(nombre + " no se puede tocar")).SendTapped(vista);
    }

    /// <summary>
    /// The control on the page that is the page's field NAME, a button of text NAME or an
    /// image button of image NAME.
    /// </summary>
    public static View Buscar(Page pagina, string nombre)
    {
        var campo = pagina.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(pagina);
        return Arbol(pagina).OfType<View>().FirstOrDefault(v => v == campo
            || v is Button b && b.Text == nombre
            || v is ImageButton i && i.Source is FileImageSource f && f.File == nombre)
            ?? throw new OrdenInvalida("no hay ningún control " + nombre + " en pantalla");
    }

    static void Mostrar(Page pagina)
    {
        Console.WriteLine($"[show] {pagina.GetType().Name} «{pagina.Title}»");
        var arbol = Arbol(pagina).ToList();
        foreach (var campo in pagina.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            if (campo.GetValue(pagina) is not View vista || !arbol.Contains(vista))
                continue;
            var valor = vista switch
            {
                Label l => $" \"{l.Text}\"",
                Button b => $" \"{b.Text}\"",
                Entry e => $" \"{e.Text}\"",
                CheckBox c => c.IsChecked ? " [x]" : " [ ]",
                Picker p => $" «{p.Title}» {p.SelectedIndex}: {string.Join(" | ", p.Items)}",
                ImageButton i => " " + (i.Source as FileImageSource)?.File,
                WebView w => " " + (w.Source as UrlWebViewSource)?.Url,
                _ => ""
            };
            Console.WriteLine($"  {campo.Name} {vista.GetType().Name}{valor}{(Visible(vista) ? "" : " (hidden)")}");
        }
    }

    public static IEnumerable<Element> Arbol(Element elemento)
    {
        yield return elemento;
        foreach (var hijo in ((IElementController)elemento).LogicalChildren)
            foreach (var descendiente in Arbol(hijo))
                yield return descendiente;
    }

    static bool Visible(Element elemento)
    {
        for (; elemento != null && elemento is not Page; elemento = elemento.Parent)
            if (elemento is VisualElement v && !v.IsVisible)
                return false;
        return true;
    }

    /// <summary>
    /// The pages on screen, outermost first: the top modal page, else the main page; inside a
    /// navigation page its current page; inside a master-detail page the menu while it is open,
    /// else the detail.
    /// </summary>
    List<Page> Cadena()
    {
        var cadena = new List<Page>();
        for (var p = App.MainPage.Navigation.ModalStack.LastOrDefault() ?? App.MainPage; p != null;)
        {
            cadena.Add(p);
            p = p switch
            {
                NavigationPage n => n.CurrentPage,
                FlyoutPage f => f.IsPresented ? f.Flyout : f.Detail,
                _ => null
            };
        }
        return cadena;
    }

    // Run after each piece of UI work: the pages that come on screen are enabled and sent
    // Appearing, as a phone does, and their web views load.
    void ComprobarPantalla()
    {
        if (App == null)
            return;
        for (var cadena = Cadena(); !cadena.SequenceEqual(enPantalla); cadena = Cadena())
        {
            foreach (var p in enPantalla.Except(cadena).Reverse())
                p.SendDisappearing();
            var nuevas = cadena.Except(enPantalla).ToList();
            enPantalla = cadena;
            Console.WriteLine($"[screen] {Pantalla.GetType().Name} «{Pantalla.Title}»");
            foreach (var p in nuevas)
            {
                p.IsPlatformEnabled = true;
                if (p is FlyoutPage menu)
                    menu.CanChangeIsPresented = true;
                p.SendAppearing();
            }
            if (nuevas.Contains(Pantalla))
                foreach (var web in Arbol(Pantalla).OfType<WebView>())
                    Cargar(web);
        }
    }

    void Alertar(AlertArguments alerta)
    {
        Alertas.Add(alerta.Title + ": " + alerta.Message);
        Console.WriteLine($"[alert] {alerta.Title}: {alerta.Message}");
        alerta.SetResult(true);
    }

    async void Cargar(WebView vista)
    {
        if (vista.Source is not UrlWebViewSource fuente)
            return;
        string estado;
        try
        {
            using var respuesta = await navegador.GetAsync(fuente.Url);
            estado = ((int)respuesta.StatusCode).ToString();
        }
        catch (Exception e)
        {
            estado = "error: " + e.Message;
        }
        Web.Add(fuente.Url + " -> " + estado);
        Console.WriteLine($"[web] {fuente.Url} -> {estado}");
    }
}

sealed class OrdenInvalida : Exception
{
    public OrdenInvalida(string mensaje) : base(mensaje) { }
}

/// <summary>The UI thread: runs posted work one piece at a time, and is the synchronization context there.</summary>
sealed class BucleUI : SynchronizationContext
{
    readonly BlockingCollection<Action> cola = new();

    public BucleUI(Action despuesDeCadaTarea)
    {
        Hilo = new Thread(() =>
        {
            SetSynchronizationContext(this);
            foreach (var tarea in cola.GetConsumingEnumerable())
            {
                try
                {
                    tarea();
                }
                catch (Exception e)
                {
                    Console.WriteLine("[error] " + e);
                }
                despuesDeCadaTarea();
            }
        }) { IsBackground = true, Name = "UI" };
        Hilo.Start();
    }

    public Thread Hilo { get; }

    public override void Post(SendOrPostCallback d, object state) => cola.Add(() => d(state));

    public override void Send(SendOrPostCallback d, object state) => Invocar(() => d(state));

    /// <summary>Runs the action on the UI thread and waits for it.</summary>
    public void Invocar(Action accion)
    {
        if (Thread.CurrentThread == Hilo)
        {
            accion();
            return;
        }
        // Waits for a second piece queued behind it, so the screen is checked before this returns.
        Exception error = null;
        var hecho = new ManualResetEventSlim();
        cola.Add(() =>
        {
            try
            {
                accion();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        cola.Add(hecho.Set);
        hecho.Wait();
        if (error != null)
            ExceptionDispatchInfo.Throw(error);
    }
}

sealed class ServiciosPlataforma : IPlatformServices
{
    readonly BucleUI bucle;

    public ServiciosPlataforma(BucleUI bucle) => this.bucle = bucle;

    public bool IsInvokeRequired => Thread.CurrentThread != bucle.Hilo;
    public string RuntimePlatform => Device.Android;
    public OSAppTheme RequestedTheme => OSAppTheme.Light;

    public void BeginInvokeOnMainThread(Action action) => bucle.Post(_ => action(), null);

    public void StartTimer(TimeSpan interval, Func<bool> callback)
    {
        Timer reloj = null;
        reloj = new Timer(_ => bucle.Post(_ =>
        {
            if (callback())
                reloj.Change(interval, Timeout.InfiniteTimeSpan);
            else
                reloj.Dispose();
        }, null));
        reloj.Change(interval, Timeout.InfiniteTimeSpan);
    }

    public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => 10,
        NamedSize.Small => 12,
        NamedSize.Medium => 16,
        NamedSize.Large => 20,
        _ => 14
    };

    // Nothing is measured or drawn.
    public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

    // What a renderer, the device's storage or its apps would do: the app does not use them.
    public Ticker CreateTicker() => throw new NotSupportedException();
    public string GetHash(string input) => throw new NotSupportedException();
    public string GetMD5Hash(string input) => throw new NotSupportedException();
    public Color GetNamedColor(string name) => throw new NotSupportedException();
    public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
    public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
    public void OpenUriAction(Uri uri) => throw new NotSupportedException();
    public void QuitApplication() => throw new NotSupportedException();
}

sealed class InfoDispositivo : DeviceInfo
{
    public override Size PixelScreenSize => new Size(1080, 1920);
    public override Size ScaledScreenSize => new Size(360, 640);
    public override double ScalingFactor => 3;
}

sealed class RecursosSistema : ISystemResourcesProvider
{
    public IResourceDictionary GetSystemResources() => new ResourceDictionary();
}
