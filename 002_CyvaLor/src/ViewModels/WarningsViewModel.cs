/*
 * Observable holder for a warnings collection that starts empty; replacing the collection raises a
 * change notification.
 */
using System.Collections.ObjectModel;
using CyvaLor.Components.Warnings;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    public class WarningsViewModel : ObservableObject
    {
        public ObservableCollection<Warning> Warnings
        {
            get { return _warnings; }
            set { SetBackingFieldAndNotify(ref _warnings, value); }
        }

        private ObservableCollection<Warning> _warnings = new ObservableCollection<Warning>();
    }
}
