/*
 * Holds a category name and its link as observable strings that start empty rather than null, so a
 * bound view is told of each change.
 */
using System;

namespace CyvaLor.ViewModels
{
    public class ExampleCategoryViewModel : Core.ObservableObject
    {
        public String Category
        {
            get { return _category; }
            set { SetBackingFieldAndNotify(ref _category, value); }
        }

        public String Url
        {
            get { return _url; }
            set { SetBackingFieldAndNotify(ref _url, value); }
        }

        private String _category = "";
        private String _url = "";
    }
}
