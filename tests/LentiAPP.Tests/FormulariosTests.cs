/*
 * Drives the app's request forms end to end through the simulated phone: the appointment form on
 * the contact page, the restock and empty orders on the order page, and the trial request opened
 * from a lens page. Each test logs in with Ayuda.EnInicio, acts through text commands passed to
 * Movil.Ejecutar, and checks the last alert, the screen left open and the mails in
 * Movil.Servidor.Buzon. That mailbox is static and outlives each test, so a test counts it before
 * sending and reads only mail added after that count. Mail can arrive after the tap returns, so
 * mail checks wait with Ayuda.Hasta.
 */
using LentiAPP.Models;
using LentiAPP.Views;
using Telefono;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace LentiAPP.Tests
{
    public class FormulariosTests
    {
        /// <summary>
        /// Success alert for both the appointment form and the trial form; tests compare it with
        /// the last alert shown.
        /// </summary>
        const string Gracias = "LentiAPP: Gracias, nos pondremos en contacto con usted";

        /// <summary>
        /// Reads campos as control name, text pairs, so its length must be even; an odd length
        /// would index past the end on the last pair.
        /// </summary>
        static void Rellenar(Movil movil, params string[] campos)
        {
            for (var i = 0; i < campos.Length; i += 2)
                movil.Ejecutar("type " + campos[i] + " " + campos[i + 1]);
        }

        [Fact]
        public void LaCitaLlegaAlGestorElegido()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("tap btnContacto");
            // Item 1 is the second manager, so the label check below expects the name Gestor 2.
            movil.Ejecutar("pick PkSelGestor 1");
            Assert.Contains(Movil.Arbol(movil.Pantalla).OfType<Label>(), l => l.Text == "Gestor 2");
            Rellenar(movil, "EntryNombre", "Ana", "EntryApellidos", "Ruiz", "EntryTelefono", "600111222", "EntryEmailForm", "ana@correo.example");
            movil.Ejecutar("check chkAceptarCita");
            // The count taken before the tap lets the wait below see only mail this tap adds.
            var antes = Movil.Servidor.Buzon.Count;
            movil.Ejecutar("tap cita");

            // The alert and the PhP_Send screen are already there when the tap returns, before the
            // mail is seen.
            Assert.Equal(Gracias, movil.Alertas.Last());
            Assert.IsType<PhP_Send>(movil.Pantalla);
            Ayuda.Hasta(() => Movil.Servidor.Buzon.Count > antes);
            var correo = Movil.Servidor.Buzon.Last();
            // One tuple comparison checks recipient, sender (the customer's own address) and
            // subject together; the subject ends with a space.
            Assert.Equal(("gestor2@empresa.example", "ana@correo.example", "Solicitud de cita "), (correo.Para, correo.De, correo.Asunto));
            Assert.Contains("Ana Ruiz<p><b>Teléfono: </b>600111222<p><b>Email: </b>ana@correo.example<p>Quiero recibir comunicaciones", correo.Cuerpo);
            // After sending, the app returns to the contact page by itself, so the test waits for
            // it.
            Ayuda.Hasta(() => movil.Pantalla is contacto);

            // Unticked again, the consent line is no longer sent.
            movil.Ejecutar("check chkAceptarCita");
            movil.Ejecutar("tap cita");
            // antes + 1, because the first request's mail is already in the box.
            Ayuda.Hasta(() => Movil.Servidor.Buzon.Count > antes + 1);
            Assert.DoesNotContain("Quiero recibir", Movil.Servidor.Buzon.Last().Cuerpo);
        }

        [Fact]
        public void LaCitaIncompletaNoSeEnvia()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("tap btnContacto");
            var antes = Movil.Servidor.Buzon.Count;

            // With every field empty, the form stops at the fill-in warning.
            movil.Ejecutar("tap cita");
            Assert.Equal("LentiAPP: Por favor, rellene todos los campos", movil.Alertas.Last());

            // ana@correo has no dot after the @, and the test expects it to be rejected as an
            // incorrect email.
            Rellenar(movil, "EntryNombre", "Ana", "EntryApellidos", "Ruiz", "EntryTelefono", "600111222", "EntryEmailForm", "ana@correo");
            movil.Ejecutar("tap cita");
            Assert.Equal("LentiAPP: Email incorrecto", movil.Alertas.Last());

            // With no manager chosen the request fails before it is sent.
            movil.Ejecutar("type EntryEmailForm ana@correo.example");
            movil.Ejecutar("tap cita");
            // No manager was picked on this page, and the test expects an alert starting with
            // Error: instead of a send.
            Assert.StartsWith("Error: ", movil.Alertas.Last());

            Assert.IsType<contacto>(movil.Pantalla);
            // None of the three attempts may add a mail or leave the contact page.
            Assert.Equal(antes, Movil.Servidor.Buzon.Count);
        }

        [Fact]
        public void ContactoAbreMapaLlamadaYCorreo()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("tap btnContacto");
            movil.Ejecutar("tap MapaLoranca");
            // Dispositivo.Acciones records each platform call; the last one must be the map
            // request with these coordinates and this name.
            Assert.Equal("mapa 40.59827,-3.71465 RalveRix", Dispositivo.Acciones.Last());
            movil.Ejecutar("tap Telefono");
            // Call and mail targets must come from the credencial values, not from text on the
            // page.
            Assert.Equal("llamar " + credencial.Phone, Dispositivo.Acciones.Last());
            movil.Ejecutar("tap lblEmail");
            Assert.Equal("correo nuevo a " + credencial.EmailContacto, Dispositivo.Acciones.Last());
        }

        /// <summary>Opens the order page and chooses the server's manager number N.</summary>
        static Movil PedirA(int gestor)
        {
            // With gestor 0 no manager is chosen; 1 to 3 pick a manager, because item 0 is the
            // placeholder.
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("tap btnReponer");
            // The managers load from the server after the page opens; four items means the
            // placeholder plus three managers.
            Ayuda.Hasta(() => Ayuda.Control<Picker>(movil, "PkSelPedirProbar").Items.Count == 4);
            if (gestor > 0)
            {
                movil.Ejecutar("pick PkSelPedirProbar " + gestor);
                // The two order options appear only once a manager is chosen.
                Ayuda.Hasta(() => Ayuda.Control<Picker>(movil, "PkOpciones").Items.Count == 2);
            }
            return movil;
        }

        [Fact]
        public async Task PedirMuestraLosGestoresDelServidor()
        {
            var movil = PedirA(0);
            Assert.Equal(new[] { "- Seleccionar Gestor -", "gestor1@empresa.example -- Gestor 1", "gestor2@empresa.example -- Gestor 2", "gestor3@empresa.example -- Gestor 3" },
                Ayuda.Control<Picker>(movil, "PkSelPedirProbar").Items);
            // The order form stays hidden until a manager is picked.
            Assert.False(Ayuda.Control<StackLayout>(movil, "mostrarFormPedir").IsVisible);

            movil.Ejecutar("pick PkSelPedirProbar 1");
            Ayuda.Hasta(() => Ayuda.Control<Picker>(movil, "PkOpciones").Items.Count == 2);
            Assert.Equal(new[] { "Reponer", "Vaciar" }, Ayuda.Control<Picker>(movil, "PkOpciones").Items);
            Assert.True(Ayuda.Control<StackLayout>(movil, "mostrarFormPedir").IsVisible);

            // Asks the client directly for an unknown manager; the expected answer is null, not an
            // exception.
            Assert.Null(await MainPage.client.GetOpticaGestorAsync("nadie@empresa.example"));
        }

        static void RellenarPedido(Movil movil)
        {
            Rellenar(movil, "EntryNombre", "Ana", "EntryApellidos", "Ruiz", "EntryDireccion", "Calle Mayor 1", "EntryEmail", "ana@correo.example", "EntryTelefono", "600111222");
        }

        /// <summary>
        /// Taps the order button, waits for the page to close with the success alert and returns
        /// the one mail the order sent.
        /// </summary>
        static Servidor.Correo Enviar(Movil movil, string boton)
        {
            // Waiting for the main screen first ensures the order page has closed;
            // Skip(antes).Single() then fails if the order sent no mail or more than one.
            var antes = Movil.Servidor.Buzon.Count;
            movil.Ejecutar("tap " + boton);
            Ayuda.Hasta(() => movil.Pantalla is inicioBotones);
            Assert.Equal("Pedido de lentillas: Su petición se ha realizado correctamente", movil.Alertas.Last());
            return Movil.Servidor.Buzon.Skip(antes).Single();
        }

        [Fact]
        public void ReponerEnviaElPedidoConLaUbicacion()
        {
            // The test expects the app to take its location from this variable; the finally block
            // clears it so later tests run without a location.
            Environment.SetEnvironmentVariable("LENTIAPP_UBICACION", "40.4168,-3.7038");
            try
            {
                var movil = PedirA(2);
                RellenarPedido(movil);
                movil.Ejecutar("pick PkOpciones 0");
                movil.Ejecutar("check chkAceptarReponer");
                // The page is kept before it closes so its entries can still be checked
                // afterwards.
                var pagina = movil.Pantalla;
                var correo = Enviar(movil, "reponer");
                Assert.Equal(("gestor2@empresa.example", "Pedido de reposición de lentillas"), (correo.Para, correo.Asunto));
                // Expects today's date as dd/MM/yyyy and the location printed as latitude, comma,
                // space, longitude.
                foreach (var dato in new[] { "Ana Ruiz", "Calle Mayor 1", "ana@correo.example", "600111222", "comerciales: </b>Sí", DateTime.Now.ToString("dd/MM/yyyy"), "40.4168, -3.7038" })
                    Assert.Contains(dato, correo.Cuerpo);
                // After a successful send, every entry on the closed page must be empty.
                Assert.All(Movil.Arbol(pagina).OfType<Entry>(), e => Assert.Equal("", e.Text));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LENTIAPP_UBICACION", null);
            }
        }

        [Fact]
        public void ReponerSinGestorOSinDatosAvisa()
        {
            var movil = PedirA(0);
            // Before a manager is chosen, tapping reponer only warns.
            movil.Ejecutar("tap reponer");
            Assert.Equal("Pedido de lentillas: Por favor, seleccione un gestor", movil.Alertas.Last());

            movil.Ejecutar("pick PkSelPedirProbar 1");
            Ayuda.Hasta(() => Ayuda.Control<Picker>(movil, "PkOpciones").Items.Count == 2);
            movil.Ejecutar("pick PkOpciones 0");
            // Only the email is filled, so the other required fields are still empty.
            movil.Ejecutar("type EntryEmail ana@correo.example");
            var antes = Movil.Servidor.Buzon.Count;
            movil.Ejecutar("tap reponer");
            // The alert may come after the tap returns, hence the wait rather than a direct check.
            Ayuda.Hasta(() => movil.Alertas.Last() == "Pedido de lentillas: Por favor, rellene todos los campos");
            Assert.IsType<pedir>(movil.Pantalla);
            Assert.Equal(antes, Movil.Servidor.Buzon.Count);
        }

        [Fact]
        public void VaciarEnviaElPedidoConYSinUbicacion()
        {
            // The consent box is left unticked here, so the mail must say No for commercial
            // messages.
            var movil = PedirA(3);
            RellenarPedido(movil);
            movil.Ejecutar("pick PkOpciones 1");
            var correo = Enviar(movil, "vaciar");
            Assert.Equal(("gestor3@empresa.example", "Pedido de vaciado de lentillas"), (correo.Para, correo.Asunto));
            Assert.Contains("Ana Ruiz", correo.Cuerpo);
            Assert.Contains("comerciales: </b>No", correo.Cuerpo);
            // Without the variable, the location is written as 0, 0.
            Assert.Contains("Ubicación: </b>0, 0", correo.Cuerpo);

            Environment.SetEnvironmentVariable("LENTIAPP_UBICACION", "40.4168,-3.7038");
            try
            {
                // A fresh session, so the second order starts from a clean page.
                movil = PedirA(3);
                RellenarPedido(movil);
                movil.Ejecutar("pick PkOpciones 1");
                Assert.Contains("Ubicación: </b>40.4168, -3.7038", Enviar(movil, "vaciar").Cuerpo);
            }
            finally
            {
                Environment.SetEnvironmentVariable("LENTIAPP_UBICACION", null);
            }
        }

        [Fact]
        public void LaPruebaLlegaConLaLentilla()
        {
            var movil = Ayuda.EnInicio();
            movil.Ejecutar("menu");
            movil.Ejecutar("tap btnTipos");
            // MenuLentillas3 opens the third lens page, whose trial mail below names Biofinity.
            movil.Ejecutar("tap MenuLentillas3");
            movil.Ejecutar("tap probarLentillas");
            // Item 0 here is already the first manager, whose address receives the mail below;
            // this picker has no placeholder.
            movil.Ejecutar("pick PkSelGestorProbar 0");
            movil.Ejecutar("pick PkSelLentillaProbar 2");
            Rellenar(movil, "EntryNombreProbar", "Ana", "EntryApellidosProbar", "Ruiz", "EntryTelefonoProbar", "600111222", "EntryEmailProbar", "ana@correo");
            var antes = Movil.Servidor.Buzon.Count;
            movil.Ejecutar("tap probar");
            // The trial form applies the same email check as the appointment form.
            Assert.Equal("LentiAPP: Email incorrecto", movil.Alertas.Last());

            movil.Ejecutar("type EntryEmailProbar ana@correo.example");
            movil.Ejecutar("tap probar");
            Assert.Equal(Gracias, movil.Alertas.Last());
            Ayuda.Hasta(() => Movil.Servidor.Buzon.Count > antes);
            var correo = Movil.Servidor.Buzon.Skip(antes).Single();
            Assert.Equal(("gestor1@empresa.example", "Solicitud de prueba "), (correo.Para, correo.Asunto));
            Assert.StartsWith("Solicito una prueba de Biofinity<p>", correo.Cuerpo);
            Assert.Contains("Ana Ruiz", correo.Cuerpo);
        }
    }
}
