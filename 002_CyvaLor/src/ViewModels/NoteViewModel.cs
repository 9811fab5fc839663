/*
 * Wraps one note's text as a bindable property that starts empty and raises change notification
 * when set.
 */
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    public class NoteViewModel : ObservableObject
    {
        #region Properties
        private string _text = "";
	    public string Text 
	    { 
		    get 
		    {
                return this._text; 
		    }
            set
            {
                SetBackingFieldAndNotify(ref this._text, value);
            }
	    }

        #endregion
    }
}
