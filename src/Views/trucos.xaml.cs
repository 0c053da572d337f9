/*
 * Code-behind for a XAML page that only loads its compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class trucos : ContentPage
    {
        public trucos()
        {
            InitializeComponent();
        }
    }
}
