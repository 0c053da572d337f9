/*
 * Saves the gestor chosen in the picker into shared static App state.
 */
using LentiAPP.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace LentiAPP.Views
{
    public partial class tiposForm : ContentPage
    {
        private void GuardarGestorSeleccionado(object sender, EventArgs e)
        {
            // The picker index is used as a position in gestoresData.Gestores, so both must list
            // gestores in the same order.
            App._GestorSelected = gestoresData.Gestores[PkSelGestorProbar.SelectedIndex];
        }
    }
}
