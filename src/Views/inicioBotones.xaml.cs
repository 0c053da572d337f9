/*
 * Code-behind for a page whose two click handlers each push a new page onto the navigation stack,
 * opening either pedir or contacto.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class inicioBotones : ContentPage
    {
        public inicioBotones()
        {
            // Builds the controls from the compiled XAML.
            InitializeComponent();
        }

        private async void ImageReponer_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a new pedir instance.
            await Navigation.PushAsync(new pedir());
        }

        private async void ImageContacto_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new Views.contacto());
        }
    }
}
