/*
 * Shows a confirmation label above a web view that loads the given URL, then leaves the page one
 * second after it is built by popping it off the navigation stack.
 */
using System;
using LentiAPP.Models;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;


namespace LentiAPP.Views
{
    public class PhP_Send : ContentPage
    {
        public PhP_Send(string url)
        {
            var txtInfo = new Label() { Text = "Formulario Enviado", FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)), HorizontalOptions = LayoutOptions.Center };
            // FillAndExpand lets the web view take the height the label leaves free.
            var web = new WebView { Source = new UrlWebViewSource { Url = url }, VerticalOptions = LayoutOptions.FillAndExpand };


            // Returning false runs the callback just once; PopAsync is not awaited.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                Navigation.PopAsync(); // dirige al formulario pedido
                return false;
            });

            Content = new StackLayout { Children = { txtInfo, web } };

        }
    }
}
