/*
 * Holds an example's input, description and category as properties that raise change notifications
 * through SetBackingFieldAndNotify.
 */
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// An example related to the result, filled by name from the model.
    /// </summary>
    public class RelatedExampleViewModel : ObservableObject
    {
        private string _input;
        public string Input
        {
            get { return _input; }
            set { SetBackingFieldAndNotify(ref _input, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetBackingFieldAndNotify(ref _description, value); }
        }

        private string _category;
        public string Category
        {
            get { return _category; }
            set { SetBackingFieldAndNotify(ref _category, value); }
        }
    }
}
