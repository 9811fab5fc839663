/*
 * Holds the regions of an image map and turns a tap on one of them into an event. The command is
 * created on first read and reused. It raises RectSelected with the query string it receives,
 * wrapped in StringParameterEventArgs, and raises nothing when no handler is attached.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CyvaLor.Core;
using CyvaLor.Core.Events;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The clickable regions of a subpod image.
    /// </summary>
    public class ImageMapViewModel : ObservableObject
    {
        /// <summary>
        /// Starts empty, so a map with no regions still exposes a collection to bind to.
        /// </summary>
        private ObservableCollection<ImageMapRectViewModel> _rects = new ObservableCollection<ImageMapRectViewModel>();
        public ObservableCollection<ImageMapRectViewModel> Rects
        {
            get { return _rects; }
            set { SetBackingFieldAndNotify(ref _rects, value); }
        }

        public event StringParameterEvent.StringParameterEventHandler RectSelected;

        private RelayCommand<string> _rectCommand;
        /// <summary>
        /// Tapping a region raises RectSelected with its query.
        /// </summary>
        public ICommand RectCommand
        {
            get
            {
                if (_rectCommand == null)
                {
                    // The query arrives as the command parameter, so no region is looked up here;
                    // whatever string the command gets is handed straight to the event arguments.
                    _rectCommand = new RelayCommand<string>((query) =>
                    {
                        if (RectSelected != null)
                        {
                            RectSelected(this, new StringParameterEvent.StringParameterEventArgs(query));
                        }
                    });
                }
                return _rectCommand;
            }
        }
    }
}
