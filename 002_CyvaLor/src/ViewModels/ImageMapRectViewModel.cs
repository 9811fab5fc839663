/*
 * Describes one clickable region of an image map as observable values: its four edges as integers,
 * plus the query, assumptions and title tied to that region. It holds no logic. Each setter passes
 * its value through SetBackingFieldAndNotify from ObservableObject.
 */
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// A region of an image map, filled by name from the model's rect.
    /// </summary>
    public class ImageMapRectViewModel : ObservableObject
    {
        /// <summary>
        /// The four edges are stored as independent integers, and nothing here checks that Left is
        /// below Right or Top below Bottom.
        /// </summary>
        private int _left;
        public int Left
        {
            get { return _left; }
            set { SetBackingFieldAndNotify(ref _left, value); }
        }

        private int _top;
        public int Top
        {
            get { return _top; }
            set { SetBackingFieldAndNotify(ref _top, value); }
        }

        private int _right;
        public int Right
        {
            get { return _right; }
            set { SetBackingFieldAndNotify(ref _right, value); }
        }

        private int _bottom;
        public int Bottom
        {
            get { return _bottom; }
            set { SetBackingFieldAndNotify(ref _bottom, value); }
        }

        private string _query;
        public string Query
        {
            get { return _query; }
            set { SetBackingFieldAndNotify(ref _query, value); }
        }

        private string _assumptions;
        public string Assumptions
        {
            get { return _assumptions; }
            set { SetBackingFieldAndNotify(ref _assumptions, value); }
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set { SetBackingFieldAndNotify(ref _title, value); }
        }
    }
}
