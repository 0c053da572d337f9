/*
 * Runs a contact page that lets the user pick a gestor, open a map, start an email or phone call,
 * and send an appointment request. Choosing in the picker stores the chosen gestor in
 * App._GestorSelected, and the checkbox stores its label text in checkBoxCita. The send handler
 * reads both to build an HTML body and a URL, then opens that URL through a PhP_Send page.
 */
using LentiAPP.Models;
using LentiAPP.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Net;
using Xamarin.Essentials;
using System.Collections.Generic;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class contacto : ContentPage
    {
        /// <summary>
        /// Holds lblAceptarCita's text while the checkbox is ticked and null otherwise, and is read
        /// only when the request is sent.
        /// </summary>
        string checkBoxCita;

        public contacto()
        {
            InitializeComponent();

            PkSelGestor = new Picker 
            {   Title = "Seleccionar Gestor",
                TitleColor = Color.Red,
            };
            PkSelGestor.SetBinding(Picker.ItemsSourceProperty, 
                    "Gestores");
            PkSelGestor.SetBinding(Picker.SelectedItemProperty,
                    "SelectedGestor");
            PkSelGestor.ItemDisplayBinding = new Binding("NombreGestor");
            // The same gestoresData.Gestores list is used as the item source here and is indexed
            // by the handler below, so picker positions map one-to-one onto list entries.
            PkSelGestor.ItemsSource = gestoresData.Gestores;
            PkSelGestor.SelectedIndexChanged += (sender, args) =>
            {
                // Turns the picker position into the gestor object, for example SelectedIndex 2
                // gives Gestores[2], so the send handler can read its email later.
                App._GestorSelected = gestoresData.Gestores[
                    (sender as Picker).SelectedIndex];
            };

            var lblGestorSeleccionado = new Label
            {   
                HorizontalOptions = LayoutOptions.Center
            };
            lblGestorSeleccionado.SetBinding(Label.TextProperty,
                "SelectedGestor.NombreGestor");

            mostrarForm.IsVisible = true;
            mostrarMapa.IsVisible = true;
            imgPideCita.IsVisible = true;


            // Builds the page layout in code: controls from the XAML are added to this stack, and
            // the order of the Add calls below sets the on-screen order.
            ScrollView scroll = new ScrollView();
            StackLayout stack = new StackLayout()
            {
                Margin = new Thickness(20, 35, 20, 20)
            };

            stack.Children.Add(mostrarMapa);
            stack.Children.Add(imgPideCita);
            stack.Children.Add(lblSeleccionarGestor);
            stack.Children.Add(PkSelGestor);
            stack.Children.Add(mostrarForm);
            stack.Children.Add(lblGestorSeleccionado);

            scroll.Content = stack;
            // The page's content is replaced by the scroll view, so only the controls added to the
            // stack are shown.
            Content = scroll;
            // Set the BindingContext of the page to the gestores view model.
            BindingContext = new GestoresPageViewModel();
        }
        private async void mostrarMapa_Clicked(System.Object sender, System.EventArgs e)
        {
            double latitud = 40.598270;
            double longitud = -3.714650;
            string placeName = "Home";
            // Uses the Google Maps URL scheme when it can be opened, and otherwise falls back to
            // the platform map at the same coordinates.
            if (await Launcher.CanOpenAsync("comgooglemaps://"))
            {
                // Invariant formatting keeps a dot as the decimal separator, so 40.598270 becomes
                // "40.59827" and not "40,59827" under a Spanish culture.
                await Launcher.OpenAsync(FormattableString.Invariant($"comgooglemaps://?q={latitud},{longitud}({placeName})"));
            }
            else
            {
                await Map.OpenAsync(latitud, longitud, new MapLaunchOptions
                {
                    Name = "RalveRix"
                });
            }
        }
        private async void lblClickEmail(object sender, EventArgs e)
        {
            try
            {
                // Builds a single-recipient draft, and any exception from composing is swallowed,
                // so a failure shows nothing to the user.
                List<string> email = new List<string>
                {   credencial.EmailContacto
                };
                var message = new EmailMessage
                {
                      To = email
                };

                await Email.ComposeAsync(message);
            }
            catch(Exception)
            { }
        }

        private void lblClickTelf(object sender, EventArgs e)
        {
            // The phone number is passed as text to the dialer, and any failure is ignored
            // silently.
            try
            { PhoneDialer.Open(credencial.Phone.ToString()); }
            catch (Exception)
            { }
        }
        private async void cita_Clicked(System.Object sender, System.EventArgs e)
        {
            // A request is sent only when all four fields are filled and the email passes the
            // regex check.
            if (!string.IsNullOrEmpty(EntryNombre.Text) &&
            !string.IsNullOrEmpty(EntryApellidos.Text) &&
            !string.IsNullOrEmpty(EntryTelefono.Text) &&
            !string.IsNullOrEmpty(EntryEmailForm.Text) &&
            Utilities.RegexUtilities.IsValidEmail(EntryEmailForm.Text))
            {
                try
                {
                    // The body is HTML, so each user value is HTML-encoded. checkBoxCita is
                    // null while the box is unchecked, which adds nothing to the body.
                    string cuerpo = "Solicito cita para la óptica. Mis datos de contacto son:" +
                    "<p><b>Nombre y Apellidos: </b>" + WebUtility.HtmlEncode(EntryNombre.Text) + " " + WebUtility.HtmlEncode(EntryApellidos.Text) +
                    "<p><b>Teléfono: </b>" + WebUtility.HtmlEncode(EntryTelefono.Text) +
                    "<p><b>Email: </b>" + WebUtility.HtmlEncode(EntryEmailForm.Text) +
                    "<p>" + WebUtility.HtmlEncode(checkBoxCita) +
                    "<p>Muchas gracias<p><br><u>Por favor, no conteste a este correo. </u>";
                    // Every query value is escaped with EscapeDataString, so the already
                    // HTML-encoded body survives as one parameter, and a null gestor email becomes
                    // an empty email parameter.
                    string cadenas = "http://opticas.example/form/lentiapp.php?&from=" + Uri.EscapeDataString(EntryEmailForm.Text) +
                    "&email=" + Uri.EscapeDataString(App._GestorSelected.EmailGestores ?? string.Empty) +
                    "&subject=" + Uri.EscapeDataString("Solicitud de cita ") +
                    "&body=" + Uri.EscapeDataString(cuerpo);
                    // The thank-you alert appears only after the PhP_Send page has been pushed,
                    // and any exception in this block is shown as an error alert instead.
                    await Navigation.PushAsync(new PhP_Send(cadenas));
                    await DisplayAlert("LentiAPP", "Gracias, nos pondremos en contacto con usted", "OK");
                }
                catch (Exception Ex)
                {
                    await DisplayAlert("Error", Ex.Message, "OK");
                }
            }
            else
            {
                // Tells apart the two failure cases: any empty field gives the fill-in message,
                // and otherwise the email was rejected.
                if (string.IsNullOrEmpty(EntryNombre.Text) ||
                string.IsNullOrEmpty(EntryApellidos.Text) ||
                string.IsNullOrEmpty(EntryTelefono.Text) ||
                string.IsNullOrEmpty(EntryEmailForm.Text))
                    await DisplayAlert("LentiAPP", "Por favor, rellene todos los campos", "OK");
                else
                    await DisplayAlert("LentiAPP", "Email incorrecto", "OK");
            }
        }
        /// <summary>
        /// Clears only the four text entries; the checkbox and checkBoxCita keep their state.
        /// </summary>
        void Limpiar()
        {
            EntryNombre.Text = string.Empty;
            EntryApellidos.Text = string.Empty;
            EntryTelefono.Text = string.Empty;
            EntryEmailForm.Text = string.Empty;
        }
        void vaciar_Clicked(System.Object sender, System.EventArgs e)
        {
            Limpiar();
        }

        void chkAceptar_CheckedChanged(System.Object sender, Xamarin.Forms.CheckedChangedEventArgs e)
        {
            if(e.Value)
            {
                // Copies the visible acceptance text so the email body quotes what the user agreed
                // to.
                checkBoxCita = lblAceptarCita.Text;
                lblAceptarCita.IsVisible = true;
            }
            else
            {
                checkBoxCita = null;
                lblAceptarCita.IsVisible = false;
            }
        }
    }
}
