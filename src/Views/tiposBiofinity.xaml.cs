/*
 * Code-behind for a Xamarin.Forms page whose only action pushes a tiposForm page onto the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tiposBiofinity : ContentPage
    {
        public tiposBiofinity()
        {
            InitializeComponent();
        }

        async void probarLentillas_Clicked(System.Object sender, System.EventArgs e)
        {
            // Pushing rather than replacing keeps this page underneath, so going back returns
            // here.
            await Navigation.PushAsync(new tiposForm());
        }
    }
}
