/*
 * Xamarin.Forms page whose click handler pushes a new tiposForm page onto the navigation stack,
 * keeping this page beneath it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tiposBiofinityMultifocal : ContentPage
    {
        public tiposBiofinityMultifocal()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Event handlers must return void, so async void lets the handler await the push.
        /// </summary>
        async void probarLentillas_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposForm());
        }
    }
}
