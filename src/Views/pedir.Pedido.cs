/*
 * Lets a user pick a manager from a picker, fill in contact details and send that manager either a
 * restock or an emptying request through the shared service client. Choosing a real manager shows
 * the form and starts two unawaited loads, one for the manager's optical-shop data and one for the
 * manager's products; the two button handlers later need both results. Each handler reads the
 * entries, tries to geolocate the device, checks the fields, builds a LogicaPedir and passes it to
 * a sender method. A successful send shows a confirmation and pops the page; the restock path also
 * resets the form.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;
using lentiAPP.Logica;
using lentiAPP.Resources;
using lentiAPP.Model;
using System.Net.Http;
using System.Net.Http.Headers;

namespace LentiAPP.Views
{
    public partial class pedir : ContentPage

    {
        /// <summary>
        /// Page state shared by the handlers; the two loaded service results stay null until their
        /// calls finish or when the service returns nothing.
        /// </summary>
        private bool motivoVisibilidad;
        private string emailgestor, nombregestor, emailtienda, emailclienteoptica;
        /// <summary>
        /// Holds the managers in picker order, but shifted by one because picker item 0 is the
        /// prompt text.
        /// </summary>
        private List<LogicaGestores> gestores = new List<LogicaGestores>();
        private LogicaGestores gestoractual;
        /// <summary>
        /// The request built by the most recent successful validation in either button handler.
        /// </summary>
        private LogicaPedir peticion;
        private LogicaProductosGestor productogestor;
        private LogicaOpticaGestor opticagestor;
        /// <summary>
        /// Copied as they stand into every emptying request.
        /// </summary>
        private string productoEsNulloGestor, productoEsNullo;
        private List<string> listadoProductosGestorPKPedir, listadoProductosIDPKPedirA;
        /// <summary>
        /// Hides the form until a manager is selected; the handler is attached before the picker is
        /// filled.
        /// </summary>
        public pedir()
        {
            InitializeComponent();
            mostrarFormPedir.IsVisible = false;
            PkSelPedirProbar.SelectedIndexChanged += PkSelPedirProbar_SelectedIndexChanged;

            // Not awaited, so the constructor returns before the manager list is filled.
            cargarGestores();
        }



        #region cargar información
        async void cargarGestores()
        {
            //Cargar lista de gestores
            MainPage PaginaInicio = new MainPage();
            // Borrows the manager loader from a new MainPage instance and replaces the page's list
            // with the result.
            gestores = await PaginaInicio.cargarGestores(gestores);
            // The prompt takes picker index 0, so manager i appears at index i + 1.
            PkSelPedirProbar.Items.Add(AppResources.seleccionarGestor);
            foreach (var g in gestores)
            {
                // Each entry shows the email and name joined by " -- "; this same text later
                // becomes nombregestor.
                PkSelPedirProbar.Items.Add(g.email + " -- " + g.nombre);
            }
        }

        /// <summary>
        /// Loads the optical-shop data for a manager and fills the reason picker, or shows a
        /// general error when the service returns nothing.
        /// </summary>
        async void cargarOptica(String emailoptica)
        {
            // Uses the static client shared through MainPage.
            opticagestor = await MainPage.client.GetOpticaGestorAsync(emailoptica);

            if (opticagestor != null)
            {
                PkOpciones.Title = "Indique cual es el motivo del pedido";
                PkOpciones.Items.Clear();
                // Picker index 0 is restock and index 1 is emptying; the two button handlers
                // compare SelectedIndex with these values.
                PkOpciones.Items.Add("Reponer");
                PkOpciones.Items.Add("Vaciar");
            }
            else
            {
                MessageDialog infoP = new MessageDialog(AppResources.errorGeneral, AppResources.infoPedidoTitulo);
                infoP.MostrarInformacion();
                this.Title = AppResources.OpticasPKSel + productogestor?.nombreGestor;
            }
        }

        /// <summary>
        /// Loads the manager's product data into productogestor; the request handlers refuse to
        /// send while it is null.
        /// </summary>
        async void cargarProductos(String emailoptica)
        {

            productogestor = await MainPage.client.GetProductoGestorAsync(emailoptica);

            if (productogestor == null)
            {
                MessageDialog infoP = new MessageDialog(AppResources.errorGeneral, AppResources.infoPedidoTitulo);
                infoP.MostrarInformacion();
                this.Title = AppResources.OpticasPKSel + productogestor?.nombreGestor;
            }
        }

        /// <summary>
        /// Maps the picker selection to a manager and starts loading that manager's data, or hides
        /// the form when no manager is chosen.
        /// </summary>
        void mostrarDatosGestorAseleccionar()
        {
            // Index -1 (nothing) and 0 (the prompt) both mean no manager.
            if (PkSelPedirProbar.SelectedIndex > 0)
            {
                // Removes the prompt offset: picker index 2 gives gestores[1].
                gestoractual = gestores.ElementAt(PkSelPedirProbar.SelectedIndex - 1);
                mostrarFormPedir.IsVisible = true;
                emailgestor = gestoractual.email;
                nombregestor = PkSelPedirProbar.Items[PkSelPedirProbar.SelectedIndex];
                // Both loads run without being awaited, so pressing a button before they finish
                // leaves their fields null and validation fails with the empty-fields message.
                cargarOptica(gestoractual.email);
                cargarProductos(gestoractual.email);
            }
            else
            {
                mostrarFormPedir.IsVisible = false;
            }
        }


        #endregion cargar información


        #region funciones visibilidad , limpiar y abrir sitios


        private void PkSelPedirProbar_SelectedIndexChanged(object sender, EventArgs e)
        {
            mostrarDatosGestorAseleccionar();


        }

        #endregion funciones visibilidad , limpiar y abrir sitios
        /// <summary>
        /// Builds and sends a restock request after the manager and form fields pass validation.
        /// </summary>
        private async void reponer_Clicked(object sender, EventArgs e)
        {
            // Stops before reading the form when no real manager is selected.
            if (PkSelPedirProbar.SelectedIndex <= 0)
            {
                MessageDialog info = new MessageDialog(AppResources.selectGestorPedir, AppResources.infoPedidoTitulo);
                info.MostrarInformacion();
            }
            else
            {
                var emailGestor = emailgestor;

                // Empty entries become "" so the Length and Contains checks below never see null.
                var emailCliente = EntryEmail.Text ?? "";
                var direccionUsuario = EntryDireccion.Text ?? "";
                var nombreUsuario = EntryNombre.Text ?? "";
                var apellidoUsuario = EntryApellidos.Text ?? "";
                var telefonoUsuario = EntryTelefono.Text ?? "";
                var recibirComunicaciones = valorRecibirEmails();
                // Invariant culture keeps slashes as separators: day 5 of month 3 becomes "05/03/"
                // followed by the four-digit year.
                var fechaRealizacion = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Quantity and state are always sent as "0" from this page.
                var cantidadP = 0;
                var estado = "0";
                double lat = 0;
                double lng = 0;

                //Geolocalizacion
                Position myPosition;
                // Any geolocation failure, including a thrown exception, falls back to coordinates
                // 0, 0 so the request can still be sent.
                try
                {
                    myPosition = await this.Geolocalizarme();


                    if (myPosition != null)
                    {
                        lat = myPosition.Latitude;
                        lng = myPosition.Longitude;
                    }
                    else
                    {
                        lat = 0;
                        lng = 0;
                    }

                }
                catch (Exception)
                {
                    lat = 0;
                    lng = 0;
                }

                // This branch needs the restock reason (index 0), loaded shop and product data, a
                // client email containing "@", a non-empty manager email and every personal field
                // filled in.
                if ((opticagestor != null) && (opticagestor.opticas != null) && (productogestor != null) && (productogestor.productos != null) && ((emailCliente.Length > 0) && (emailGestor.Length > 0)) && (emailCliente.Contains("@") == true) && (direccionUsuario.Length > 0) && (nombreUsuario.Length > 0) && (apellidoUsuario.Length > 0) && (telefonoUsuario.Length > 0) && (PkOpciones.SelectedIndex == 0))
                {
                    // The request carries an empty product list.
                    var productousuario = new List<LogicaProductosCantidad>();

                    peticion = new LogicaPedir
                    {
                        email = emailGestor,
                        nombreGestor = nombregestor,
                        emailCliente = emailCliente,
                        direccionUsage = direccionUsuario,
                        nombreUsuario = nombreUsuario,
                        apellidoUsuario = apellidoUsuario,
                        telefono = telefonoUsuario,
                        cantidad = cantidadP.ToString(),
                        fecha = fechaRealizacion,
                        estado = estado,
                        Comunicaciones = recibirComunicaciones,
                        LatOptica = lat.ToString(CultureInfo.InvariantCulture),
                        LngOptica = lng.ToString(CultureInfo.InvariantCulture),
                        ProductosPedirCliente = productousuario
                    };
                    //envair email a gestor
                    enviarEmailGestorReponer(peticion);

                }
                else if ((opticagestor != null) && (opticagestor.opticas != null) && (productogestor != null) && (productogestor.productos != null) && ((emailCliente.Length > 0) && (emailGestor.Length > 0)) && (emailCliente.Contains("@") == true) && !(PkOpciones.SelectedIndex == 0))
                {
                    var productousuario = new List<LogicaProductosCantidad>();
                    peticion = new LogicaPedir
                    {
                        email = emailGestor,
                        nombreGestor = nombregestor,
                        emailCliente = emailCliente,
                        direccionUsage = direccionUsuario,
                        nombreUsuario = nombreUsuario,
                        apellidoUsuario = apellidoUsuario,
                        telefono = telefonoUsuario,
                        cantidad = cantidadP.ToString(),
                        fecha = fechaRealizacion,
                        estado = estado,
                        Comunicaciones = recibirComunicaciones,
                        LatOptica = lat.ToString(CultureInfo.InvariantCulture),
                        LngOptica = lng.ToString(CultureInfo.InvariantCulture),
                        ProductosPedirCliente = productousuario
                    };
                    //envair email a gestor
                    enviarEmailGestorReponer(peticion);

                }
                else
                {
                    // Reached when loaded data is missing or required fields fail their checks.
                    MessageDialog Ventana = new MessageDialog(AppResources.CamposVacios, AppResources.infoPedidoTitulo);
                    Ventana.MostrarInformacion();
                }
            }
        }

        /// <summary>
        /// Builds and sends an emptying request; it adds the reason fields and product lists that
        /// the restock request leaves out.
        /// </summary>
        private async void vaciar_Clicked(object sender, EventArgs e)
        {
            if (PkSelPedirProbar.SelectedIndex <= 0)
            {
                MessageDialog info = new MessageDialog(AppResources.selectGestorPedir, AppResources.infoPedidoTitulo);
                info.MostrarInformacion();
            }
            else
            {
                var gestorEmail = emailgestor;
                var emailCliente = EntryEmail.Text ?? "";
                var direccionUsuario = EntryDireccion.Text ?? "";
                var nombreUsuario = EntryNombre.Text ?? "";
                var apellidoUsuario = EntryApellidos.Text ?? "";
                var telefonoUsuario = EntryTelefono.Text ?? "";
                var recibirComunicaciones = valorRecibirEmails();
                var fechaRealizacion = DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                // Reason values are taken from the page fields at click time.
                var motivopedidoGestor = productoEsNulloGestor;
                var motivopedidoID = productoEsNullo;

                var cantidadP = 0;
                var estado = "0";
                double lat = 0;
                double lng = 0;

                //Geolocalizacion
                Position myPosition;
                try
                {
                    myPosition = await this.Geolocalizarme();


                    if (myPosition != null)
                    {
                        lat = myPosition.Latitude;
                        lng = myPosition.Longitude;
                    }
                    else
                    {
                        lat = 0;
                        lng = 0;
                    }

                }
                catch (Exception)
                {
                    lat = 0;
                    lng = 0;
                }

                // This branch needs the emptying reason (index 1), an "@" in both the client and
                // manager emails, loaded shop and product data, and every personal field filled
                // in.
                if ((opticagestor != null) && (opticagestor.opticas != null) && (productogestor != null) && (productogestor.productos != null) && ((emailCliente.Length > 0) && (gestorEmail.Length > 0) && (gestorEmail.Contains("@") == true)) && (emailCliente.Contains("@") == true) && (direccionUsuario.Length > 0) && (nombreUsuario.Length > 0) && (apellidoUsuario.Length > 0) && (telefonoUsuario.Length > 0) && (PkOpciones.SelectedIndex == 1))
                {
                    var productousuario = new List<LogicaProductosCantidad>();

                    peticion = new LogicaPedir
                    {
                        email = gestorEmail,
                        nombreGestor = nombregestor,
                        emailCliente = emailCliente,
                        direccionUsage = direccionUsuario,
                        nombreUsuario = nombreUsuario,
                        apellidoUsuario = apellidoUsuario,
                        telefono = telefonoUsuario,
                        cantidad = cantidadP.ToString(),
                        fecha = fechaRealizacion,
                        estado = estado,
                        Comunicaciones = recibirComunicaciones,
                        LatOptica = lat.ToString(CultureInfo.InvariantCulture),
                        LngOptica = lng.ToString(CultureInfo.InvariantCulture),
                        ProductosPedirCliente = productousuario,
                        ListadoProductosGestorOtros = listadoProductosGestorPKPedir,
                        ListadoProductosIDOtros = listadoProductosIDPKPedirA,
                        motivopedido = motivopedidoGestor,
                        motivopedidoID = motivopedidoID
                    };
                    //envair email a gestor
                    enviarEmailGestorVaciar(peticion);
                }
                else if ((opticagestor != null) && (opticagestor.opticas != null) && (productogestor != null) && (productogestor.productos != null) && ((emailCliente.Length > 0) && (gestorEmail.Length > 0)) && (emailCliente.Contains("@") == true) && (direccionUsuario.Length > 0) && (nombreUsuario.Length > 0) && (apellidoUsuario.Length > 0) && (telefonoUsuario.Length > 0) && !(PkOpciones.SelectedIndex == 1))
                {
                    var productousuario = new List<LogicaProductosCantidad>();
                    peticion = new LogicaPedir
                    {
                        email = gestorEmail,
                        nombreGestor = nombregestor,
                        emailCliente = emailCliente,
                        direccionUsage = direccionUsuario,
                        nombreUsuario = nombreUsuario,
                        apellidoUsuario = apellidoUsuario,
                        telefono = telefonoUsuario,
                        cantidad = cantidadP.ToString(),
                        fecha = fechaRealizacion,
                        estado = estado,
                        Comunicaciones = recibirComunicaciones,
                        LatOptica = lat.ToString(CultureInfo.InvariantCulture),
                        LngOptica = lng.ToString(CultureInfo.InvariantCulture),
                        ProductosPedirCliente = productousuario,
                        ListadoProductosGestorOtros = listadoProductosGestorPKPedir,
                        ListadoProductosIDOtros = listadoProductosIDPKPedirA,
                        motivopedido = motivopedidoGestor,
                        motivopedidoID = motivopedidoID
                        
                    };
                    //envair email a gestor
                    enviarEmailGestorVaciar(peticion);
                    
                }
                else
                {
                    MessageDialog Ventana = new MessageDialog(AppResources.CamposVacios, AppResources.infoPedidoTitulo);
                    Ventana.MostrarInformacion();
                }
            }
        }

        /// <summary>
        /// Turns the consent checkbox into the flag string the request expects: "0" when unchecked,
        /// "1" otherwise.
        /// </summary>
        private String valorRecibirEmails()
        {
            var aceptarComunicaciones = "";
            if (chkAceptarReponer.IsChecked == false)
            {
                aceptarComunicaciones = "0";
            }
            else
            {
                aceptarComunicaciones = "1";
            }
            return aceptarComunicaciones;
        }


        /// <summary>
        /// Posts a restock request and reports the result; exceptions from the call end up in the
        /// general error dialog, not in the caller.
        /// </summary>
        private async void enviarEmailGestorReponer(LogicaPedir pedido)
        {
            try
            {
                // A null response and a false result both show the same request-error message.
                var responsePedir = await MainPage.client.PostBolMailgestorreponerAsync(pedido);

                if (responsePedir != null)
                {
                    if (responsePedir.getBolMailgestorreponer())
                    {
                        MessageDialog infoPed = new MessageDialog(AppResources.peticionRealizada, AppResources.infoPedidoTitulo);
                        // The confirmation is awaited before the page is popped, so the user sees
                        // it first.
                        await infoPed.MostrarInformacion();
                        await Navigation.PopAsync();
                        // Resets the form and reloads managers after the pop; the emptying path
                        // does not do this.
                        cerrar();
                    }
                    else
                    {
                        MessageDialog error = new MessageDialog(AppResources.peticionError, AppResources.infoPedidoTitulo);
                        await error.MostrarInformacion();

                    }
                }
                else
                {
                    MessageDialog error = new MessageDialog(AppResources.peticionError, AppResources.infoPedidoTitulo);
                    await error.MostrarInformacion();
                }

            }
            catch (Exception)
            {
                MessageDialog ed = new MessageDialog(AppResources.errorGeneral, AppResources.infoPedidoTitulo);
                await ed.MostrarInformacion();
            }

        }

        /// <summary>
        /// Posts an emptying request and reports the result in the same way as the restock sender,
        /// but does not reset the form after popping the page.
        /// </summary>
        private async void enviarEmailGestorVaciar(LogicaPedir pedido)
        {
            try
            {
                var responsePedir = await MainPage.client.PostBolMailgestorvaciarAsync(pedido);

                if (responsePedir != null)
                {
                    if (responsePedir.getBolMailgestorvaciar())
                    {
                        MessageDialog infoPed = new MessageDialog(AppResources.peticionRealizada, AppResources.infoPedidoTitulo);
                        await infoPed.MostrarInformacion();
                        await Navigation.PopAsync();

                    }
                    else
                    {
                        MessageDialog error = new MessageDialog(AppResources.peticionError, AppResources.infoPedidoTitulo);
                        await error.MostrarInformacion();

                    }
                }
                else
                {
                    MessageDialog error = new MessageDialog(AppResources.peticionError, AppResources.infoPedidoTitulo);
                    await error.MostrarInformacion();
                }
               
            }
            catch (Exception)
            {
                MessageDialog ed = new MessageDialog(AppResources.errorGeneral, AppResources.infoPedidoTitulo);
                await ed.MostrarInformacion();
            }

        }

        /// <summary>
        /// Clears the selection and all entries, reloads the manager list, and checks the consent
        /// box again so the next request defaults to "1".
        /// </summary>
        void cerrar()
        {
            // Index -1 also hides the form through the selection handler.
            PkSelPedirProbar.SelectedIndex = -1;
            mostrarFormPedir.IsVisible = false;
            cargarGestores();
            EntryApellidos.Text = "";
            EntryDireccion.Text = "";
            EntryEmail.Text = "";
            EntryNombre.Text = "";
            EntryTelefono.Text = "";
            PkOpciones.SelectedIndex = -1;
            chkAceptarReponer.IsChecked = true;
        }

        /// <summary>
        /// The device's location, or null when it has none.
        /// </summary>
        async Task<Position> Geolocalizarme()
        {
            // The handlers catch exceptions thrown here, such as a lack of location permission,
            // and use 0, 0 instead.
            var ubicacion = await Xamarin.Essentials.Geolocation.GetLocationAsync();
            if (ubicacion == null)
                return null;
            return new Position(ubicacion.Latitude, ubicacion.Longitude);
        }

    }
}
