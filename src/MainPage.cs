using System.Collections.Generic;
using System.Threading.Tasks;
using lentiAPP.Logica;
using LentiAPP.Views;
using Xamarin.Forms;

namespace LentiAPP
{
    /// <summary>
    /// The main screen: the side menu and, as detail, the start page inside a NavigationPage.
    /// </summary>
    public class MainPage : MasterDetailPage
    {
        public static LogicaCliente client = new LogicaCliente();

        public MainPage()
        {
            Master = new Master();
            Detail = new NavigationPage(new inicioBotones());
        }

        // Taken here rather than in the constructor: a MainPage built only to load managers never
        // appears, so it never takes the menu over.
        protected override void OnAppearing()
        {
            base.OnAppearing();
            App.MasterD = this;
        }

        /// <summary>
        /// Adds the server's managers to the given list and returns it.
        /// </summary>
        public async Task<List<LogicaGestores>> cargarGestores(List<LogicaGestores> gestores)
        {
            var lista = await client.GetGestoresAsync();
            if (lista != null)
                gestores.AddRange(lista);
            return gestores;
        }
    }
}
