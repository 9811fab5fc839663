/*
 * Exposes a grid of key labels, supplied once at construction, to data binding. The constructor
 * stores the caller's two-dimensional array, and every getter reads that same array on each
 * access: each KeyboardItem property returns one fixed cell, while Keys flattens the whole grid
 * into a new one-dimensional array. Nothing in this class copies the grid or raises change
 * notifications, so a binding sees later edits to the array only when it reads again.
 */
namespace WelviLia.Controls.Keyboards
{
    using System.Linq;
    using CyvaLor.Core;

    /// <summary>
    /// View model class for a keyboard page.
    /// </summary>
    public class KeyboardViewModel : ObservableObject
    {
        #region Protected Data Members
        /// <summary>
        /// Rows are the first index and columns the second; the named getters below need at least 3
        /// rows and 12 columns.
        /// </summary>
        protected string[,] characters_;
        #endregion

        #region Public Properties

        /// <summary>
        /// Each name encodes row then a two-digit column, so KeyboardItem000 is row 0, column 0 and
        /// KeyboardItem211 is row 2, column 11; the keyboard XAML binds Keys instead.
        /// </summary>
        public string KeyboardItem000
        {
            // Reads the cell directly, so a grid smaller than these indices throws
            // IndexOutOfRangeException on access, and a null grid throws NullReferenceException; a
            // null cell just yields null.
            get { return characters_[0, 0]; }
        }
        public string KeyboardItem001
        {
            get { return characters_[0, 1]; }
        }
        public string KeyboardItem002
        {
            get { return characters_[0, 2]; }
        }
        public string KeyboardItem003
        {
            get { return characters_[0, 3]; }
        }
        public string KeyboardItem004
        {
            get { return characters_[0, 4]; }
        }
        public string KeyboardItem005
        {
            get { return characters_[0, 5]; }
        }
        public string KeyboardItem006
        {
            get { return characters_[0, 6]; }
        }
        public string KeyboardItem007
        {
            get { return characters_[0, 7]; }
        }
        public string KeyboardItem008
        {
            get { return characters_[0, 8]; }
        }
        public string KeyboardItem009
        {
            get { return characters_[0, 9]; }
        }
        public string KeyboardItem010
        {
            get { return characters_[0, 10]; }
        }
        public string KeyboardItem011
        {
            get { return characters_[0, 11]; }
        }



        /// <summary>
        /// Second row, under the same rules as row 0; only the first index changes.
        /// </summary>
        public string KeyboardItem100
        {
            get { return characters_[1, 0]; }
        }
        public string KeyboardItem101
        {
            get { return characters_[1, 1]; }
        }
        public string KeyboardItem102
        {
            get { return characters_[1, 2]; }
        }
        public string KeyboardItem103
        {
            get { return characters_[1, 3]; }
        }
        public string KeyboardItem104
        {
            get { return characters_[1, 4]; }
        }
        public string KeyboardItem105
        {
            get { return characters_[1, 5]; }
        }
        public string KeyboardItem106
        {
            get { return characters_[1, 6]; }
        }
        public string KeyboardItem107
        {
            get { return characters_[1, 7]; }
        }
        public string KeyboardItem108
        {
            get { return characters_[1, 8]; }
        }
        public string KeyboardItem109
        {
            get { return characters_[1, 9]; }
        }
        public string KeyboardItem110
        {
            get { return characters_[1, 10]; }
        }
        public string KeyboardItem111
        {
            get { return characters_[1, 11]; }
        }



        /// <summary>
        /// Third row, the last one reachable by name; any further rows or columns can be read only
        /// through Keys.
        /// </summary>
        public string KeyboardItem200
        {
            get { return characters_[2, 0]; }
        }
        public string KeyboardItem201
        {
            get { return characters_[2, 1]; }
        }
        public string KeyboardItem202
        {
            get { return characters_[2, 2]; }
        }
        public string KeyboardItem203
        {
            get { return characters_[2, 3]; }
        }
        public string KeyboardItem204
        {
            get { return characters_[2, 4]; }
        }
        public string KeyboardItem205
        {
            get { return characters_[2, 5]; }
        }
        public string KeyboardItem206
        {
            get { return characters_[2, 6]; }
        }
        public string KeyboardItem207
        {
            get { return characters_[2, 7]; }
        }
        public string KeyboardItem208
        {
            get { return characters_[2, 8]; }
        }
        public string KeyboardItem209
        {
            get { return characters_[2, 9]; }
        }
        public string KeyboardItem210
        {
            get { return characters_[2, 10]; }
        }
        public string KeyboardItem211
        {
            get { return characters_[2, 11]; }
        }

        /// <summary>
        /// The characters row by row, as the keyboard template binds them (Keys[0] to Keys[29]).
        /// </summary>
        public string[] Keys
        {
            // Cast on a multidimensional array enumerates in row-major order, so the cell at row
            // r, column c lands at r * columns + c; with 12 columns, characters_[1, 1] becomes
            // Keys[13]. Each read builds a fresh array, so changing an element of the result
            // leaves characters_ unchanged.
            get { return characters_.Cast<string>().ToArray(); }
        }

        #endregion

        #region Construction and Destruction
        /// <summary>
        /// Initializes a new KeyboardViewModel instance.
        /// </summary>
        /// <param name="characters">The characters shown on the keyboard page, by row and column.</param>
        public KeyboardViewModel(string[,] characters)
        {
            // Keeps the reference rather than a copy, so the caller and this view model share one
            // grid.
            this.characters_ = characters;
        }
        #endregion
    }
}
