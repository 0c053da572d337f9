using System;
using Xamarin.Forms.Xaml;

using Xamarin.Forms;
namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class home : ContentPage
    {
        bool CambioPagina = false;
        public bool IsPlaying { get; private set; }
        public home()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // Xamarin.Forms runs this callback on the UI thread, where navigation is allowed.
            Device.StartTimer(TimeSpan.FromSeconds(2), () => {
                // CambioPagina is set when a button has already opened the page.
                if (!CambioPagina)
                    Navigation.PushModalAsync(new MainPage());
                // Returning false stops the timer, so it runs only once, two seconds in.
                return false;
            });
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            CambioPagina = true;
            Navigation.PushModalAsync(new MainPage());
        }

        private void btnEntrar_Clicked(object sender, EventArgs e)
        {
            CambioPagina = true;
            Navigation.PushModalAsync(new MainPage());
        }
    }
}
