/*
 * Groups definitions and notes for an extras panel and derives a heading from which of the two
 * collections currently hold items.
 */
using System.Collections.ObjectModel;

namespace CyvaLor.ViewModels
{
    public class NotesAndDefinitionsViewModel : ExtrasViewModel
    {
        #region Properties

        private ObservableCollection<DefinitionViewModel> _definitions = new ObservableCollection<DefinitionViewModel>();
        public ObservableCollection<DefinitionViewModel> Definitions
        {
            get { return _definitions; }
            set
            {
                // Title depends on both collections, so replacing either one also raises a change
                // for Title.
                this.SetBackingFieldAndNotify(ref _definitions, value);
                this.RaisePropertyChanged(() => this.Title);
            }
        }

        private ObservableCollection<NoteViewModel> _notes = new ObservableCollection<NoteViewModel>();
        public ObservableCollection<NoteViewModel> Notes
        {
            get { return _notes; }
            set
            {
                this.SetBackingFieldAndNotify(ref _notes, value);
                this.RaisePropertyChanged(() => this.Title); 
            }
        }
        #endregion

        #region Computed Properties

        public string Title
        {
            get
            {
            // Tests run from most to least specific. With 2 definitions and 3 notes the combined
            // heading is returned. With 2 definitions and 0 notes only the second test passes,
            // giving "Definitions". Null or empty on both sides yields "Unknown".
            if (_notes != null && _definitions != null && _definitions.Count > 0 && _notes.Count > 0)
            {
                return "Definitions and notes";
            }
            else if (_definitions != null && _definitions.Count > 0)
            {
                return "Definitions";
            }
            else if (_notes != null && _notes.Count > 0)
            {
                return "Notes";
            }
            else
            {
                return "Unknown";
            }
            }
        }

        #endregion

    }
}
