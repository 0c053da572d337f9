/*
 * Backs a login screen. The bound UserAccounts object collects the input, and LoginCommand checks
 * its password against a fixed string. On a match it greets the user and pushes the home page;
 * otherwise it shows an error alert.
 */
using LentiAPP.Models;
using LentiAPP.Views;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace LentiAPP.ViewModels
{
    public class LoginViewModel : INotifyPropertyChanged
    {
        UserAccounts userAccounts = new UserAccounts();
        public UserAccounts UserAccounts
        {
            get { return userAccounts; }
            set
            {
                userAccounts = value;
                OnPropertyChanged();
            }
        }

        public Command LoginCommand
        {
            get
            {
                // The getter builds a new Command on every read. It has no CanExecute, so the
                // command is always enabled.
                return new Command(() =>
                {
                    if (UserAccounts.Password == "LOGIN_PASSWORD_PLACEHOLDER")
                    {
                        Application.Current.MainPage.DisplayAlert("LentiAPP", "Bienvenido a LentiAPP", "Ok");
                        // Neither call is awaited, so the push onto the current page's navigation
                        // stack starts while the welcome alert is still open.
                        Application.Current.MainPage.Navigation.PushAsync(new home());
                    }
                    else
                    {
                        Application.Current.MainPage.DisplayAlert("LentiAPP", "Contraseña erronea", "Ok");

                    }
                });
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
