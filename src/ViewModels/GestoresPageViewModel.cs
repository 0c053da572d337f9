/*
 * Exposes the shared manager roster to a page and tracks which manager is selected. It raises a
 * change notification only when the selection actually changes.
 */
using LentiAPP.Models;
using System.Collections.Generic;

namespace LentiAPP.ViewModels
{
    class GestoresPageViewModel : ViewModelBase
    {
        private gestores selectedGestor;
        public IList<gestores> Gestores
        {
            get { return gestoresData.Gestores; }
        }

        public gestores SelectedGestor
        {
            get { return selectedGestor; }
            set
            {
                // Since gestores defines no equality of its own, this compares references. Setting
                // the same instance again skips the notification.
                if(selectedGestor != value)
                {
                    selectedGestor = value;
                    OnPropertyChanged(nameof(SelectedGestor));
                }
            }
        }

        public GestoresPageViewModel()
        {
        }
    }
}
