using System.Collections.ObjectModel;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The clickable regions of a subpod image.
    /// </summary>
    public class ImageMapViewModel : ObservableObject
    {
        private ObservableCollection<ImageMapRectViewModel> _rects = new ObservableCollection<ImageMapRectViewModel>();
        public ObservableCollection<ImageMapRectViewModel> Rects
        {
            get { return _rects; }
            set { SetBackingFieldAndNotify(ref _rects, value); }
        }
    }
}
