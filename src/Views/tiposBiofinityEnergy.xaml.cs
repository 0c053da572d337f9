/*
 * Code-behind for a compiled XAML page whose button handler opens a new tiposForm page on the
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class tiposBiofinityEnergy : ContentPage
    {
        public tiposBiofinityEnergy()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns void to match the event-handler signature, so the awaited push isn't awaited by
        /// the caller.
        /// </summary>
        private async void probarLentillas_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new tiposForm());
        }
    }
}
