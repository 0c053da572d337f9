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
                Navigation.PushModalAsync(new MainPage());
                // Returning false stops the timer; CambioPagina is never set true here, so the
                // page opens only once, two seconds in.
                return CambioPagina;
            });
        }

        private void ImageButton_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new MainPage());
        }

        private void btnEntrar_Clicked(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new MainPage());
        }
    }
}
