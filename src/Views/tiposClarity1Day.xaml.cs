/*
 * XAML page code-behind whose click handler pushes a new tiposForm page onto the current
 * navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class tiposClarity1Day : ContentPage
	{
		public tiposClarity1Day ()
		{
			// Builds the controls declared in the page's XAML, so it must run before any of them
			// are used.
			InitializeComponent ();
		}

        private async void probarLentillas_Clicked(object sender, EventArgs e)
        {
			await Navigation.PushAsync(new tiposForm());
        }
    }
}
