/*
 * Code-behind for a Xamarin.Forms page whose layout comes from compiled XAML.
 */
using LentiAPP.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class homePass : ContentPage
    {
        public homePass()
        {
            // Builds the XAML-declared elements; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
