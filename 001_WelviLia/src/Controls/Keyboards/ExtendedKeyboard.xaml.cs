/*
 * Provides an on-screen keyboard of math and symbol keys that types into whichever TextBox has
 * focus. The constructor builds three 3-by-10 grids of key strings and adds each to
 * KeyboardPanels, one panel per grid. A key click applies the replacement map, then writes the
 * text at the caret or over the selection. Loaded and Unloaded attach and detach a window-resize
 * handler that recomputes KeyHeight, and the two shift handlers step FlipPanel's selection within
 * its bounds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Notifications;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Input;
using Windows.Graphics.Display;

namespace WelviLia.Controls.Keyboards
{
    public sealed partial class ExtendedKeyboard : UserControl
    {
        /// <summary>
        /// Holds 1.0 until Window_SizeChanged first runs from ControlRoot_Loaded.
        /// </summary>
        private static DependencyProperty KeyHeightProperty = DependencyProperty.Register("KeyHeight", typeof(double), typeof(ExtendedKeyboard), new PropertyMetadata(1.0));
        private static DependencyProperty KeyboardPanelsProperty = DependencyProperty.Register("KeyboardPanels", typeof(ObservableCollection<KeyboardViewModel>), typeof(ExtendedKeyboard), new PropertyMetadata(new ObservableCollection<KeyboardViewModel>()));

        public double KeyHeight { get { return (double)GetValue(KeyHeightProperty); } set { SetValue(KeyHeightProperty, value); } }
        public ObservableCollection<KeyboardViewModel> KeyboardPanels { get { return (ObservableCollection<KeyboardViewModel>)GetValue(KeyboardPanelsProperty); } set { SetValue(KeyboardPanelsProperty, value); } }

        /// <summary>
        /// Each key maps a glyph to the text inserted in its place; KeyboardButton_Click applies
        /// every entry to the clicked key's content before inserting.
        /// </summary>
        private Dictionary<string, string> _asciiReplacements = new Dictionary<string, string>();

        public ExtendedKeyboard()
        {
            // Each panel is a 3-row by 10-column grid, and each grid is handed to its own
            // KeyboardViewModel in the order added below.
            var firstKeyboard = new string[,] 
            {
                { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0" },
                { "+", "-", "*", "/", "^", "%", "$", "!", "√", "∫" },
                { "{", "}", "[", "]", "(", ")", "<", ">", "π", "°" }
            };
            var secondKeyboard = new string[,]
            {
                { "²", "³", "∛", "∞", "∑", "∏", "∂", "∇", "Δ", "→" },
                { "α", "β", "γ", "δ", "ε", "ζ", "η", "θ", "κ", "λ" },
                { "μ", "ν", "ξ", "ρ", "σ", "τ", "φ", "χ", "ψ", "ω" }
            };
            var thirdKeyboard = new string[,]
            {
                { "Γ", "Θ", "Λ", "Ξ", "Φ", "Ψ", "Ω", "℧", "Υ", "℘" },
                { "⋃", "⋂", "¬", "∧", "⊼", "∨", "⊽", "⊻", "\uF4A2", "\uF523" },
                { "Å", "ℏ", "⇌", "∀", "∃", "∈", "≡", "ℵ", "♂", "♀" }
            };

            // Private-use glyphs are inserted as their textual equivalents
            _asciiReplacements.Add("\uF4A2", "xnor");
            _asciiReplacements.Add("\uF523", "=>");

            // Each keyboard gets its own list; the property's default one is shared by all.
            KeyboardPanels = new ObservableCollection<KeyboardViewModel>();
            KeyboardPanels.Add(new KeyboardViewModel(firstKeyboard));
            KeyboardPanels.Add(new KeyboardViewModel(secondKeyboard));
            KeyboardPanels.Add(new KeyboardViewModel(thirdKeyboard));
           
            this.InitializeComponent();
        }

        /// <summary>
        /// Marking the release handled stops it routing on to elements that contain the keyboard.
        /// </summary>
        protected override void OnPointerReleased(PointerRoutedEventArgs e)
        {
            e.Handled = true;
        }

        private void KeyboardButton_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;

            if (button == null)
                return;

            string expression = button.Content as string;

            // Every pair runs in turn, so a key with no mapping passes through unchanged.
            foreach (var asciiReplacer in _asciiReplacements)
                expression = expression.Replace(asciiReplacer.Key, asciiReplacer.Value);

            // Try to get focused text box
            var focusedElement = FocusManager.GetFocusedElement() as FrameworkElement;

            if (focusedElement is TextBox)
            {
                var textBox = focusedElement as TextBox;
                // Read-only boxes get nothing, and a focused element that is not a TextBox is
                // ignored too.
                if (!textBox.IsReadOnly)
                {
                    // A non-empty selection is replaced by the key text, so "abc" with "b"
                    // selected and key "π" gives "aπc".
                    if (textBox.SelectedText != "")
                    {
                        int position = textBox.SelectionStart;
                        textBox.SelectedText = expression;
                        // Moving the caret past the inserted text lets repeated clicks type in
                        // sequence; a mapped key that inserts "xnor" advances it by 4.
                        textBox.SelectionStart = position + expression.Length;
                        textBox.SelectionLength = 0;
                    }
                    else
                    {
                        int position = textBox.SelectionStart;
                        // With no selection the text goes in at the caret: "ab" with the caret at
                        // 1 and key "π" gives "aπb", and the caret lands at 2.
                        textBox.Text = textBox.Text.Insert(position, expression);
                        textBox.SelectionStart = position + expression.Length;
                        textBox.SelectionLength = 0;
                    }
                }
            }
        }

        private void ControlRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Removed again in ControlRoot_Unloaded, so the window does not keep calling into an
            // unloaded control.
            Window.Current.SizeChanged += Window_SizeChanged;

            // The null args make the handler read Window.Current.Bounds instead, so KeyHeight is
            // set at once rather than only after the first resize.
            Window_SizeChanged(this, null);
        }

        private void ControlRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            Window.Current.SizeChanged -= Window_SizeChanged;
        }

        private void Window_SizeChanged(object sender, Windows.UI.Core.WindowSizeChangedEventArgs e)
        {
            double dpi = DisplayInformation.GetForCurrentView().RawDpiY;
            double windowHeight;

            if (e != null)
                windowHeight = e.Size.Height;
            else
                windowHeight = Window.Current.Bounds.Height;

            // Converts view pixels to raw pixels, and the thresholds below compare against that
            // raw height.
            windowHeight *= DisplayInformation.GetForCurrentView().RawPixelsPerViewPixel;

            double newRatio;
           
            if (windowHeight > 1300)
                newRatio = 0.39;
            else if (windowHeight > 810)
                newRatio = 0.375;
            else
                newRatio = 0.34;

            // The window height cancels, leaving newRatio times dpi divided by the scale factor,
            // so the height only picks the ratio: a 900-pixel window at 96 dpi gives 0.375 × 96 =
            // 36 before the division.
            KeyHeight = (newRatio / (windowHeight / dpi) * windowHeight) / AppEnvironment.GetScaleFactor();
        }

        private void ShiftRight_Click(object sender, RoutedEventArgs e)
        {
            // Clamps at the last panel, so with three panels index 2 stays 2.
            FlipPanel.SelectedIndex = Math.Min(FlipPanel.SelectedIndex + 1, FlipPanel.Items.Count - 1);
        }

        private void ShiftLeft_Click(object sender, RoutedEventArgs e)
        {
            // Clamps at 0, so the first panel stays selected.
            FlipPanel.SelectedIndex = Math.Max(0, FlipPanel.SelectedIndex - 1);
        }
    }
}
