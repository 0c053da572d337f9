using System.Threading.Tasks;
using Xamarin.Forms;

namespace lentiAPP.Model
{
    /// <summary>
    /// An information alert with an OK button, shown by the app's main page.
    /// </summary>
    public class MessageDialog
    {
        private readonly string message;
        private readonly string title;

        public MessageDialog(string message, string title)
        {
            this.message = message;
            this.title = title;
        }

        public Task MostrarInformacion()
        {
            return Application.Current.MainPage.DisplayAlert(title, message, "OK");
        }
    }
}
