/*
 * Code-behind for a form page: it clears the name, surname, address, email and phone entries,
 * encodes text for use in a URI, and tracks a checkbox with its label.
 */
using System;
using LentiAPP.Models;
using LentiAPP.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class pedir : ContentPage
    {
        public System.Net.ICredentialsByHost Credentials { get; set; }

        /// <summary>
        /// Holds the label's text while the checkbox is ticked, and null otherwise.
        /// </summary>
        string checkBoxReponer;

        void Limpiar()
        {
            EntryNombre.Text = string.Empty;
            EntryApellidos.Text = string.Empty;
            EntryDireccion.Text = string.Empty;
            EntryEmail.Text = string.Empty;
            EntryTelefono.Text = string.Empty;
        }

        private static string CampoTexto(string texto)
        {
            // Null becomes empty, then the text is HTML-encoded and percent-escaped, so "a&b"
            // becomes "a%26amp%3Bb".
            return Uri.EscapeDataString(System.Net.WebUtility.HtmlEncode(texto ?? string.Empty));
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Ticking shows the label and copies its text, while unticking hides it and clears the
            // copy.
            if (e.Value)
            {
                checkBoxReponer = lblAceptarReponer.Text;
                lblAceptarReponer.IsVisible = true;
            }
            else
            {
                checkBoxReponer = null;
                lblAceptarReponer.IsVisible = false;
            }
        }
    }
}
