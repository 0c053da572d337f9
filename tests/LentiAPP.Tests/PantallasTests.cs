/*
 * Checks navigation through the simulated phone: login on homePass, the welcome screen that opens
 * the main screen as a modal page, the side menu's pages, the main screen's two buttons, the video
 * and image pages, and each lens page's trial form. Tests start from Ayuda.Arrancar or
 * Ayuda.EnInicio, drive the app with tap, type, menu, back and wait commands, and assert the type
 * of movil.Pantalla.
 */
using LentiAPP.Views;
using Telefono;
using Xamarin.Forms;
using Xunit;

namespace LentiAPP.Tests
{
    public class PantallasTests
    {
        [Fact]
        public void SoloLaContraseñaBuenaEntra()
        {
            var movil = Ayuda.Arrancar();
            Assert.IsType<homePass>(movil.Pantalla);

            movil.Ejecutar("type EntryPass otra");
            movil.Ejecutar("tap entrar");
            // A wrong password shows an alert and stays on homePass.
            Assert.Equal("LentiAPP: Contraseña erronea", movil.Alertas.Last());
            Assert.IsType<homePass>(movil.Pantalla);

            movil.Ejecutar("type EntryPass LOGIN_PASSWORD_PLACEHOLDER");
            movil.Ejecutar("tap entrar");
            // The right password shows the welcome alert and opens the home screen before the main
            // screen.
            Assert.Equal("LentiAPP: Bienvenido a LentiAPP", movil.Alertas.Last());
            Assert.IsType<home>(movil.Pantalla);
        }

        [Fact]
        public void LaBienvenidaAbreLaPantallaPrincipal()
        {
            var movil = Ayuda.EnInicio();
            // The top modal page must be a MainPage and the very instance held in App.MasterD.
            Assert.IsType<MainPage>(movil.App.MainPage.Navigation.ModalStack.Last());
            Assert.Same(App.MasterD, movil.App.MainPage.Navigation.ModalStack.Last());

            // Tapping either the button or the logo skips the wait and opens the main screen at
            // once.
            foreach (var boton in new[] { "btnEntrar", "lentiAPP.png" })
            {
                movil = Ayuda.Arrancar();
                movil.Ejecutar("type EntryPass LOGIN_PASSWORD_PLACEHOLDER");
                movil.Ejecutar("tap entrar");
                movil.Ejecutar("tap " + boton);
                Assert.IsType<inicioBotones>(movil.Pantalla);
                // The splash's timer does not open a second main screen over it.
                movil.Ejecutar("wait 3");
                Assert.Single(movil.App.MainPage.Navigation.ModalStack);
            }
        }

        [Fact]
        public void ElMenuAbreCadaPagina()
        {
            var movil = Ayuda.EnInicio();
            var paginas = new Dictionary<string, Type>
            {
                ["btnUso"] = typeof(uso),
                ["btnPedir"] = typeof(pedir),
                ["btnContacto"] = typeof(contacto),
                ["btnTrucos"] = typeof(trucos),
                ["btnTipos"] = typeof(tipos)
            };
            // Each round opens the menu, taps one entry, checks the page and that the menu closed,
            // then goes back.
            foreach (var boton in paginas)
            {
                movil.Ejecutar("menu");
                Assert.IsType<Master>(movil.Pantalla);
                movil.Ejecutar("tap " + boton.Key);
                Assert.IsType(boton.Value, movil.Pantalla);
                // IsPresented false means the side menu closed after the choice.
                Assert.False(App.MasterD.IsPresented);
                movil.Ejecutar("back");
            }
        }

        [Fact]
        public void ElInicioAbrePedirYContacto()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("tap btnReponer");
            Assert.IsType<pedir>(movil.Pantalla);
            movil.Ejecutar("back");
            movil.Ejecutar("tap btnContacto");
            Assert.IsType<contacto>(movil.Pantalla);
        }

        [Fact]
        public void ElVideoCargaSuDireccion()
        {
            const string video = "https://www.youtube.com/embed/OVywic4HRiQ";
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("menu");
            movil.Ejecutar("tap btnUso");
            // The web view's source must be exactly this video address.
            Assert.Equal(video, ((UrlWebViewSource)Ayuda.Control<WebView>(movil, "wb_Video").Source).Url);
            // movil.Web logs each load as the address followed by ' -> '; waiting for it shows the
            // page really loaded.
            Ayuda.Hasta(() => movil.Web.Any(w => w.StartsWith(video + " -> ")));
        }

        [Fact]
        public void LosTrucosMuestranSusImagenes()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("menu");
            movil.Ejecutar("tap btnTrucos");
            var imagenes = Movil.Arbol(movil.Pantalla).OfType<Image>().Select(i => ((FileImageSource)i.Source).File);
            // Images are compared in the order they appear in the page tree.
            Assert.Equal(new[] { "bordes.jpg", "poner.jpg", "quitar.jpg", "diarias.jpg", "control.jpg", "liquidos.jpg", "VistaCansada.png", "lentiAPP.png" }, imagenes);
        }

        [Fact]
        public void CadaLentillaAbreLaPrueba()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("menu");
            movil.Ejecutar("tap btnTipos");
            var lentillas = new[] { typeof(tiposClarity1Day), typeof(tiposMyDay), typeof(tiposBiofinity), typeof(tiposBiofinityEnergy), typeof(tiposBiofinityMultifocal) };
            for (var i = 0; i < lentillas.Length; i++)
            {
                // Menu names count from 1, so entry i + 1 must open lentillas[i].
                movil.Ejecutar("tap MenuLentillas" + (i + 1));
                Assert.IsType(lentillas[i], movil.Pantalla);
                movil.Ejecutar("tap probarLentillas");
                Assert.IsType<tiposForm>(movil.Pantalla);
                // Two backs: one leaves the trial form, the next leaves the lens page and returns
                // to tipos.
                movil.Ejecutar("back");
                movil.Ejecutar("back");
                Assert.IsType<tipos>(movil.Pantalla);
            }
        }
    }
}
