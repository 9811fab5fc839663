/*
 * Holds a word and its description as observable strings that start empty rather than null, so a
 * view bound to them sees each change.
 */
using System;

namespace CyvaLor.ViewModels
{
    public class DefinitionViewModel : Core.ObservableObject
    {
        public String Word
        {
            get { return _word; }
            set { SetBackingFieldAndNotify(ref _word, value); }
        }

        public String Description
        {
            get { return _description; }
            set { SetBackingFieldAndNotify(ref _description, value); }
        }

        private String _word = "";
        private String _description = "";
    }
}
