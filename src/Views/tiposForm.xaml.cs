/*
 * Collects a contact-lens trial request and sends it through a web form. The constructor builds
 * the whole layout in code: a manager picker whose selection is copied into App._GestorSelected, a
 * fixed list of lens names, and a scrolling stack of controls. The checkbox handler keeps
 * checkBoxProbar in step with the acceptance label. probar_Clicked validates the entries, builds
 * an HTML message from them and checkBoxProbar, encodes it into a query string addressed to the
 * selected manager, and opens PhP_Send with that URL.
 */
using LentiAPP.Models;
using LentiAPP.Utilities;
using LentiAPP.ViewModels;
using System;
using System.Linq;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tiposForm : ContentPage
    {
        string checkBoxProbar;

        public tiposForm()
        {
            InitializeComponent();
            // The new picker replaces whatever the field held, and only this instance goes into
            // the stack at 47.
            PkSelGestorProbar = new Picker
            {
                Title = "Seleccionar Gestor",
            };
            PkSelGestorProbar.TitleColor = Color.Red;
            PkSelGestorProbar.SetBinding(Picker.ItemsSourceProperty, "Gestores");
            PkSelGestorProbar.SetBinding(Picker.SelectedItemProperty, "SelectedGestor");
            PkSelGestorProbar.ItemDisplayBinding = new Binding("NombreGestor");
            PkSelGestorProbar.ItemsSource = gestoresData.Gestores;
            PkSelGestorProbar.SelectedIndexChanged += (sender, e) =>
            {
                // The picked manager is stored app-wide because probar_Clicked reads its email
                // from App._GestorSelected, not from the picker.
                App._GestorSelected = gestoresData.Gestores[PkSelGestorProbar.SelectedIndex];
            };
           
            PkSelLentillaProbar.Items.Add("Clarity 1 Day");
            PkSelLentillaProbar.Items.Add("My Day");
            PkSelLentillaProbar.Items.Add("Biofinity");
            PkSelLentillaProbar.Items.Add("Biofinity Energy");
            PkSelLentillaProbar.Items.Add("Biofinity Multifocal");

            mostrarFormProbar.IsVisible = true;
            lblSeleccionarGestorProbar.IsVisible = true;
            imgProbar.IsVisible = true;
            lblSeleccionarLentillaProbar.IsVisible = true;
            
            ScrollView scroll = new ScrollView();
            StackLayout stack = new StackLayout
            {
                Children = { imgProbar, lblSeleccionarGestorProbar,
                PkSelGestorProbar, lblSeleccionarLentillaProbar, lblNombreLentillaPkProbar,
                PkSelLentillaProbar, mostrarFormProbar},
                Margin = new Thickness(20, 35, 20, 20)
            };

            scroll.Content = stack;
            // The page content is replaced with the code-built scroll view, so only the controls
            // listed at 47 are shown.
            Content = scroll;

            // Set last; the "Gestores" and "SelectedGestor" bindings on the picker resolve against
            // this view model.
            BindingContext = new GestoresPageViewModel();
        }

        async void probar_Clicked(object sender, EventArgs e)
        {
            // Name, surnames and phone only need to be non-empty; the email must also pass
            // RegexUtilities.IsValidEmail.
            if (!String.IsNullOrEmpty(EntryNombreProbar.Text) && !String.IsNullOrEmpty(EntryApellidosProbar.Text) && !String.IsNullOrEmpty(EntryTelefonoProbar.Text) && RegexUtilities.IsValidEmail(EntryEmailProbar.Text))
            {
                try
                {
                    // Each user value is HTML-encoded so it shows as text, e.g. "A&B" becomes
                    // "A&amp;B"; with no lens picked, an empty string is used.
                    var body = "Solicito una prueba de " + WebUtility.HtmlEncode(PkSelLentillaProbar.SelectedItem?.ToString() ?? "")
                                                                               + "<p>Mis datos de contacto son:"
                                                                               + "<p><b>Nombre y Apellidos: </b>" + WebUtility.HtmlEncode(EntryNombreProbar.Text) + " " + WebUtility.HtmlEncode(EntryApellidosProbar.Text)
                                                                               + "<p><b>Teléfono: </b>" + WebUtility.HtmlEncode(EntryTelefonoProbar.Text)
                                                                               + "<p><b>Email: </b>" + WebUtility.HtmlEncode(EntryEmailProbar.Text)
                                                                               + "<p>" + WebUtility.HtmlEncode(checkBoxProbar ?? "")
                                                                               + "<p>Muchas gracias<p>"
                                                                               + "<br>" + "<u>Por favor, no conteste a este correo. </u>";
                    // Every parameter is escaped so characters such as & or = in the body stay
                    // inside its value; a space becomes %20.
                    var url = "http://formularios.example/form/lentiapp.php?&from=" + Uri.EscapeDataString(EntryEmailProbar.Text)
                                                                               + "&email=" + Uri.EscapeDataString(App._GestorSelected.EmailGestores ?? "")
                                                                               + "&subject=" + Uri.EscapeDataString("Solicitud de prueba ")
                                                                               + "&body=" + Uri.EscapeDataString(body);
                    // The thank-you alert appears only after PhP_Send has been pushed.
                    await Navigation.PushAsync(new PhP_Send(url));
                    await DisplayAlert("LentiAPP", "Gracias, nos pondremos en contacto con usted", "OK");
                }
                catch (Exception ex)
                {
                    // Any exception while building the URL or navigating is shown as an alert
                    // rather than propagated.
                    await DisplayAlert("Error", ex.Message, "OK");
                }
            }
            else
            {
                // The two checks are independent, so blank fields and a bad email produce two
                // alerts one after the other.
                if (String.IsNullOrEmpty(EntryNombreProbar.Text) || String.IsNullOrEmpty(EntryApellidosProbar.Text) || String.IsNullOrEmpty(EntryTelefonoProbar.Text))
                    await DisplayAlert("LentiAPP", "Por favor, rellene todos los campos", "OK");
                if (!RegexUtilities.IsValidEmail(EntryEmailProbar.Text))
                    await DisplayAlert("LentiAPP", "Email incorrecto", "OK");
            }
        }
        
        private void chkAceptarProbar_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // While checked, checkBoxProbar holds the label text that is added to the message;
            // when unchecked, it is null and that paragraph is left empty.
            if (e.Value)
            {
                checkBoxProbar = lblAceptarProbar.Text;
                lblAceptarProbar.IsVisible = true;
            }
            else
            {
                checkBoxProbar = null;
                lblAceptarProbar.IsVisible = false;
            }
        }
    }
}
