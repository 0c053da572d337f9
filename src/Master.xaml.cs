/*
 * Handles side-menu button taps: every handler closes the menu through the shared App.MasterD,
 * then pushes a new page onto its Detail page's navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using LentiAPP.Views;
namespace LentiAPP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Master : ContentPage
    {
        public Master()
        {
            // Builds the controls declared in this page's XAML.
            InitializeComponent();
        }

        async void BtnPedir_Clicked(object sender, EventArgs e)
        {
            // The menu is hidden before navigating, so the pushed page shows in front.
            App.MasterD.IsPresented = false;
            // Each tap creates a new page instance, so repeated taps stack separate copies.
            await App.MasterD.Detail.Navigation.PushAsync(new pedir());
        }

        async void BtnContacto_Clicked(object sender, EventArgs e)
        {
            App.MasterD.IsPresented = false;
            await App.MasterD.Detail.Navigation.PushAsync(new contacto());
        }

        async void btnTrucos_Clicked(object sender, EventArgs e)
        {
            App.MasterD.IsPresented = false;
            await App.MasterD.Detail.Navigation.PushAsync(new trucos());
        }

        async void btnUso_Clicked(object sender, EventArgs e)
        {
            App.MasterD.IsPresented = false;

            await App.MasterD.Detail.Navigation.PushAsync(new uso());
        }

        async void btnTipos_Clicked(object sender, EventArgs e)
        {
            App.MasterD.IsPresented = false;
            await App.MasterD.Detail.Navigation.PushAsync(new tipos());
        }
    }
}
