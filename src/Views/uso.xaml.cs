/*
 * XAML page that points its video view at a fixed embedded video after the layout loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class uso : ContentPage
    {
        public uso()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates wb_Video.
            wb_Video.Source = "https://www.youtube.com/embed/OVywic4HRiQ";
        }
    }
}
