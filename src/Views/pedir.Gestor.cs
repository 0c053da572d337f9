/*
 * Keeps the gestor chosen in the picker in a static field on App.
 */
using System;
using LentiAPP.Models;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    public partial class pedir : ContentPage
    {
        void GuardarGestorSeleccionado(System.Object sender, System.EventArgs e)
        {
            // The picker's index selects from Gestores by position, so both must list gestores in
            // the same order.
            App._GestorSelected = gestoresData.Gestores[PkSelPedirProbar.SelectedIndex];

        }
    }
}
