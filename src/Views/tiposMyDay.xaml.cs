/*
 * Page whose button opens the tiposForm page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tiposMyDay : ContentPage
    {
        public tiposMyDay()
        {
            InitializeComponent();
        }

        async void probarLentillas_Clicked(object sender, EventArgs e)
        {
            // Each click pushes a new tiposForm, so Back returns here; PushAsync needs this page
            // hosted in a NavigationPage.
            await Navigation.PushAsync(new tiposForm());
        }
    }
}
