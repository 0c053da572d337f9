using System;
using LentiAPP.Models;
using LentiAPP.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pedir : ContentPage
    {
        public System.Net.ICredentialsByHost Credentials { get; set; }

        string checkBoxReponer;

        public pedir()
        {
            InitializeComponent();
            PkOpciones.Items.Add("Sí, enviar a casa"); //Datos del envio
            PkOpciones.Items.Add("No, recogeré en tienda"); //Datos del envio
            // Index 1 preselects shop pickup, so a customer who never opens the picker still sends
            // a valid option.
            PkOpciones.SelectedIndex = 1;

            PkSelPedirProbar = new Picker { Title = "Seleccionar Gestor" };
            PkSelPedirProbar.TitleColor = Xamarin.Forms.Color.Red;
            PkSelPedirProbar.SetBinding(Picker.ItemsSourceProperty, "Gestores");
            PkSelPedirProbar.SetBinding(Picker.SelectedItemProperty, "SelectedGestor");
            PkSelPedirProbar.ItemDisplayBinding = new Binding("NombreGestor");
            // Assigning ItemsSource directly sets the picker's items from gestoresData.Gestores in
            // place of the "Gestores" binding set two lines above.
            PkSelPedirProbar.ItemsSource = gestoresData.Gestores;
            PkSelPedirProbar.SelectedIndexChanged += (sender, e) =>
            {
                // SelectedIndex can be -1 when the selection is cleared, and indexing with it
                // would throw here.
                App._GestorSelected = gestoresData.Gestores[PkSelPedirProbar.SelectedIndex];
            };

            mostrarFormPedir.IsVisible = true;
            lblSeleccionarPedirProbar.IsVisible = true;
            imgProbar.IsVisible = true;

            ScrollView scrollPedir = new ScrollView();
            // The layout is built in code and replaces the page Content set by
            // InitializeComponent, reusing controls declared in XAML.
            StackLayout pgPedir = new StackLayout { Margin = new Thickness(20, 35, 20, 20) };
            pgPedir.Children.Add(imgProbar);
            pgPedir.Children.Add(lblSeleccionarPedirProbar);
            pgPedir.Children.Add(PkSelPedirProbar);
            pgPedir.Children.Add(mostrarFormPedir);
            scrollPedir.Content = pgPedir;
            Content = scrollPedir;

            BindingContext = new GestoresPageViewModel();

        }

        void Limpiar()
        {
            EntryNombre.Text = string.Empty;
            EntryApellidos.Text = string.Empty;
            EntryDireccion.Text = string.Empty;
            EntryEmail.Text = string.Empty;
            EntryTelefono.Text = string.Empty;
        }

        void vaciar_Clicked(object sender, EventArgs e)
        {
            Limpiar();
        }

        async void reponer_Clicked(object sender, EventArgs e)
        {
            // Non-short-circuit & evaluates every IsNullOrEmpty check, which is harmless here; all
            // five fields must be non-empty before anything is sent.
            if (!string.IsNullOrEmpty(EntryNombre.Text) & !string.IsNullOrEmpty(EntryApellidos.Text) & !string.IsNullOrEmpty(EntryDireccion.Text) & !string.IsNullOrEmpty(EntryEmail.Text) & !string.IsNullOrEmpty(EntryTelefono.Text))
            {
                try
                {
                    // App._GestorSelected stays null until a gestor is picked, so reading
                    // EmailGestores throws and the catch block shows the message.
                    string PhPSendPedir = "http://pedidos.example/form/lentiapp.php?" +
                                        "&from=info@lentes.example" +
                                        "&email=" + App._GestorSelected.EmailGestores +
                                        "&subject=Solicitud de reposición de lentillas " +
                                        "&body=Solicito la reposición de mis lentillas habituales. Mis datos son:" +
                                        "<p><b>Nombre y Apellidos: </b>" + CampoTexto(EntryNombre.Text) + " " + CampoTexto(EntryApellidos.Text) +
                                        "<p><b>Teléfono: </b>" + CampoTexto(EntryTelefono.Text) +
                                        "<p><b>Dirección: </b>" + CampoTexto(EntryDireccion.Text) +
                                        "<p><b>Email: </b>" + CampoTexto(EntryEmail.Text) +
                                        "<p><b>¿Enviar a domicilio? </b>" + PkOpciones.SelectedItem + "" + //Datos del envio
                                        "<p>" + checkBoxReponer +
                                        "<p>Muchas gracias" +
                                        "<p><br><u>Por favor, no conteste a este correo. </u>";

                    // The request is made by the PhP_Send page opened with this query string; the
                    // thank-you alert appears once that page has been pushed.
                    await Navigation.PushAsync(new LentiAPP.Views.PhP_Send(PhPSendPedir));
                    await DisplayAlert("LentiAPP", "Gracias, nos pondremos en contacto con usted", "OK");
                }
                catch (Exception ex)
                {
                    await DisplayAlert("Error", ex.Message, "OK");
                }
            }
            else
            {
                await DisplayAlert("LentiAPP", "Por favor, rellene todos los campos", "OK");
            }
        }

        /// <summary>
        /// User text is HTML-encoded first, so it stays text inside the mail body, then
        /// percent-encoded so characters such as &amp; or = cannot start a new query parameter.
        /// Null becomes an empty string.
        /// </summary>
        private static string CampoTexto(string texto)
        {
            return Uri.EscapeDataString(System.Net.WebUtility.HtmlEncode(texto ?? string.Empty));
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                // The label text is copied into the mail body only while the box is checked;
                // unchecking sets the value back to null, which adds nothing after the "<p>".
                checkBoxReponer = lblAceptarReponer.Text;
                lblAceptarReponer.IsVisible = true;
            }
            else
            {
                checkBoxReponer = null;
                lblAceptarReponer.IsVisible = false;
            }
        }
    }
}
