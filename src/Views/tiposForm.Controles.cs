/*
 * Builds the lens-trial request page entirely in code: a header image, two picker rows for
 * choosing a manager and a lens, labels bound to the current selections, a four-field personal
 * data grid, a consent checkbox and a request button, all inside a scroll view.
 * InitializeComponent creates each control, stores it in its field and subscribes the checkbox and
 * button events. The static helper methods give labels, pickers, entries and picker rows a uniform
 * style. Fonts are looked up by key in the application resources, so those entries must exist
 * before the page is built.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    public partial class tiposForm : ContentPage
    {
        // The controls that a tiposForm.xaml would name with x:Name.
        private StackLayout imgProbar;
        private Label lblSeleccionarGestorProbar;
        private Label lblSelGestorProbar;
        private Picker PkSelGestorProbar;
        private Label lblNombreGestorPkProbar;
        private Label lblSeleccionarLentillaProbar;
        private Label lblSelLentillaProbar;
        private Picker PkSelLentillaProbar;
        private Label lblNombreLentillaPkProbar;
        private StackLayout mostrarFormProbar;
        private Label lblNombreProbar;
        private Entry EntryNombreProbar;
        private Label lblApellidosProbar;
        private Entry EntryApellidosProbar;
        private Label lblTelefonoProbar;
        private Entry EntryTelefonoProbar;
        private Label lblEmailProbar;
        private Entry EntryEmailProbar;
        private CheckBox chkAceptarProbar;
        private Label lblAceptarProbar;
        private Button probar;

        /// <summary>
        /// The fields stay null until this runs, so it must be called before any other member uses
        /// them. The outer ScrollView lets the tall column scroll on small screens.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Prueba tus lentillas";
            BackgroundColor = Color.White;

            var contenido = new StackLayout();

            imgProbar = new StackLayout();
            imgProbar.Children.Add(new Image { Source = "imgProbarForm.png", HeightRequest = 300 });
            contenido.Children.Add(imgProbar);

            lblSeleccionarGestorProbar = CrearTituloSeccion("- Seleccionar Gestor -");
            contenido.Children.Add(lblSeleccionarGestorProbar);

            lblSelGestorProbar = CrearEtiquetaSelector("Seleccionar Gestor:");
            PkSelGestorProbar = CrearSelector("Seleccionar Óptica");
            contenido.Children.Add(CrearFilaSelector(lblSelGestorProbar, PkSelGestorProbar));

            lblNombreGestorPkProbar = CrearEtiquetaSeleccion("SelectedGestores.NombreGestor");
            contenido.Children.Add(lblNombreGestorPkProbar);

            lblSeleccionarLentillaProbar = CrearTituloSeccion("- Seleccionar Lentilla -");
            contenido.Children.Add(lblSeleccionarLentillaProbar);

            lblSelLentillaProbar = CrearEtiquetaSelector("Seleccionar Lentilla:");
            PkSelLentillaProbar = CrearSelector("Seleccionar Lentilla");
            contenido.Children.Add(CrearFilaSelector(lblSelLentillaProbar, PkSelLentillaProbar));

            lblNombreLentillaPkProbar = CrearEtiquetaSeleccion("SelectedLentilla.NombreLentilla");
            contenido.Children.Add(lblNombreLentillaPkProbar);

            mostrarFormProbar = new StackLayout();

            var datosPersonales = new StackLayout { HorizontalOptions = LayoutOptions.Center };
            var rejillaDatos = new Grid
            {
                Padding = new Thickness(0, 20, 20, 0),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(75) },
                    new ColumnDefinition { Width = new GridLength(250) }
                }
            };

            lblNombreProbar = CrearEtiquetaCampo("Nombre:");
            EntryNombreProbar = CrearCampo("Nombre", Keyboard.Text);
            rejillaDatos.Children.Add(lblNombreProbar, 0, 0);
            rejillaDatos.Children.Add(EntryNombreProbar, 1, 0);

            lblApellidosProbar = CrearEtiquetaCampo("Apellidos:");
            EntryApellidosProbar = CrearCampo("Apellidos", Keyboard.Text);
            rejillaDatos.Children.Add(lblApellidosProbar, 0, 1);
            rejillaDatos.Children.Add(EntryApellidosProbar, 1, 1);

            lblTelefonoProbar = CrearEtiquetaCampo("Teléfono:");
            EntryTelefonoProbar = CrearCampo("Teléfono", Keyboard.Numeric);
            rejillaDatos.Children.Add(lblTelefonoProbar, 0, 2);
            rejillaDatos.Children.Add(EntryTelefonoProbar, 1, 2);

            lblEmailProbar = CrearEtiquetaCampo("Email:");
            EntryEmailProbar = CrearCampo("Email", Keyboard.Email);
            rejillaDatos.Children.Add(lblEmailProbar, 0, 3);
            rejillaDatos.Children.Add(EntryEmailProbar, 1, 3);

            datosPersonales.Children.Add(rejillaDatos);
            mostrarFormProbar.Children.Add(datosPersonales);

            var consentimiento = new StackLayout { HorizontalOptions = LayoutOptions.Center };
            var rejillaAceptar = new Grid
            {
                Padding = new Thickness(0, 0, 10, 0),
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(30) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            chkAceptarProbar = new CheckBox { VerticalOptions = LayoutOptions.Center };
            chkAceptarProbar.CheckedChanged += chkAceptarProbar_CheckedChanged;
            rejillaAceptar.Children.Add(chkAceptarProbar, 0, 0);

            lblAceptarProbar = new Label
            {
                Text = "Quiero recibir comunicaciones comerciales sobre productos y servicios de RalveRix"
            };
            lblAceptarProbar.Triggers.Add(new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsChecked", source: chkAceptarProbar),
                Value = "true"
            });
            rejillaAceptar.Children.Add(lblAceptarProbar, 1, 0);

            consentimiento.Children.Add(rejillaAceptar);

            probar = new Button
            {
                Text = "Solicitar prueba",
                FontFamily = Fuente("Roboto-Bold"),
                FontSize = 15,
                HeightRequest = 40,
                WidthRequest = 80,
                StyleClass = new List<string> { "btnMenuCSS" }
            };
            Grid.SetRow(probar, 0);
            Grid.SetColumn(probar, 1);
            probar.Clicked += probar_Clicked;
            consentimiento.Children.Add(probar);

            mostrarFormProbar.Children.Add(consentimiento);

            var pie = new StackLayout();
            var marcoLogo = new StackLayout { Margin = new Thickness(0, 10, 0, 10) };
            marcoLogo.Children.Add(new Image { HeightRequest = 80, Source = "logoMarco.jpg" });
            pie.Children.Add(marcoLogo);
            mostrarFormProbar.Children.Add(pie);

            contenido.Children.Add(mostrarFormProbar);

            Content = new ScrollView { Content = contenido };
        }

        private static string Fuente(string clave)
        {
            // Casts the looked-up resource to string, so each key must map to a string value in
            // the resources of an already existing Application.Current.
            return (string)Application.Current.Resources[clave];
        }

        private static GridLength AlturaSelector()
        {
            // Gives 50 units on Android, 35 on iOS and the default GridLength, an absolute zero
            // height, elsewhere. This value becomes the minimum height of each picker row.
            if (Device.RuntimePlatform == Device.Android)
                return new GridLength(50);
            if (Device.RuntimePlatform == Device.iOS)
                return new GridLength(35);
            return default(GridLength);
        }

        private static Label CrearTituloSeccion(string texto)
        {
            return new Label
            {
                Text = texto,
                FontFamily = Fuente("Roboto-Bold"),
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 16
            };
        }

        private static Label CrearEtiquetaSeleccion(string ruta)
        {
            var etiqueta = new Label
            {
                FontFamily = Fuente("Roboto-Regular"),
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 12
            };
            // The path is resolved against the BindingContext the label inherits from the page, so
            // the text shows, for example, SelectedGestores.NombreGestor of whatever object the
            // page is bound to.
            etiqueta.SetBinding(Label.TextProperty, ruta);
            return etiqueta;
        }

        private static Label CrearEtiquetaSelector(string texto)
        {
            return new Label
            {
                Text = texto,
                FontFamily = Fuente("RobotoCondensed-Regular"),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
        }

        private static Picker CrearSelector(string titulo)
        {
            return new Picker
            {
                Title = titulo,
                FontFamily = Fuente("RobotoCondensed-Regular"),
                FontSize = 16,
                BackgroundColor = Color.Transparent
            };
        }

        /// <summary>
        /// Puts the label in a 150-unit column and the picker block in a 280-unit column beside it.
        /// The pair is wrapped in a StackLayout so callers can add it straight to the page column.
        /// </summary>
        private static StackLayout CrearFilaSelector(Label etiqueta, Picker selector)
        {
            var rejilla = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = GridLength.Star } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(150) },
                    new ColumnDefinition { Width = new GridLength(280) }
                }
            };
            rejilla.Children.Add(etiqueta, 0, 0);

            var desplegable = new Grid
            {
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 180,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var flecha = new Image
            {
                HeightRequest = 25,
                HorizontalOptions = LayoutOptions.End,
                Source = "icon_arrow.png",
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 25
            };
            Grid.SetColumn(flecha, 1);
            desplegable.Children.Add(flecha);

            // The arrow sits in column 1 while the picker spans columns 0 and 1, so the arrow is
            // drawn over the right end of the picker as a dropdown hint.
            Grid.SetColumn(selector, 0);
            Grid.SetColumnSpan(selector, 2);
            desplegable.Children.Add(selector);

            // This empty grid shares row 0 with the picker. Its fixed-height row forces that Auto
            // row to at least the platform height, such as 50 on Android.
            desplegable.Children.Add(new Grid
            {
                RowDefinitions = { new RowDefinition { Height = AlturaSelector() } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = new GridLength(25) }
                }
            });

            rejilla.Children.Add(desplegable, 1, 0);

            var contenedor = new StackLayout();
            contenedor.Children.Add(rejilla);
            return contenedor;
        }

        private static Label CrearEtiquetaCampo(string texto)
        {
            return new Label
            {
                Text = texto,
                FontFamily = Fuente("RobotoCondensed-Regular"),
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 130
            };
        }

        /// <summary>
        /// The keyboard argument chooses the on-screen keyboard, such as Numeric for the phone
        /// field and Email for the email field.
        /// </summary>
        private static Entry CrearCampo(string marcador, Keyboard teclado)
        {
            return new Entry
            {
                Placeholder = marcador,
                FontFamily = Fuente("RobotoCondensed-Regular"),
                FontSize = 16,
                Keyboard = teclado
            };
        }
    }
}
