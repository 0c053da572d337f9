/*
 * Five Clicked handlers each create a new page instance and push it onto this page's navigation
 * stack, so a user can go from this menu to one of five detail pages and back.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tipos : ContentPage
    {
        public tipos()
        {
            // Loads the compiled XAML, which hooks up the Clicked handlers below.
            InitializeComponent();
        }

        /// <summary>
        /// Async void is the shape event handlers need; each tap builds a fresh page, so quick
        /// repeated taps can push duplicates.
        /// </summary>
        private async void MenuLentillas1_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposClarity1Day());
        }

        private async void MenuLentillas2_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposMyDay());
        }

        private async void MenuLentillas3_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposBiofinity());
        }

        private async void MenuLentillas4_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposBiofinityEnergy());
        }

        private async void MenuLentillas5_Clicked(object sender, EventArgs e)
        {
            // The same pattern holds for every menu button.
            await Navigation.PushAsync(new tiposBiofinityMultifocal());
        }
    }
}
