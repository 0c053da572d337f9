using LentiAPP.Models;
using LentiAPP.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The side menu page on screen; MainPage sets it when it appears.
        /// </summary>
        public static MasterDetailPage MasterD;

        /// <summary>
        /// The manager last chosen in a form's picker.
        /// </summary>
        public static gestores _GestorSelected;

        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(new homePass());
        }
    }
}
