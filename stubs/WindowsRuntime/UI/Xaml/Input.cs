// Stand-in for Windows.UI.Xaml.Input: focus, input event arguments and input scopes.
using System.Collections.Generic;
using Windows.Devices.Input;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml.Controls;

namespace Windows.UI.Xaml.Input
{
    public delegate void PointerEventHandler(object sender, PointerRoutedEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);
    public delegate void TappedEventHandler(object sender, TappedRoutedEventArgs e);
    public delegate void HoldingEventHandler(object sender, HoldingRoutedEventArgs e);

    public sealed class Pointer
    {
        internal Pointer(PointerDeviceType type) { PointerDeviceType = type; }
        public PointerDeviceType PointerDeviceType { get; }
    }

    public sealed class PointerRoutedEventArgs : RoutedEventArgs
    {
        internal PointerRoutedEventArgs() { }
        public bool Handled { get; set; }
        /// <summary>
        /// Every pointer here reports a touch device, whatever raised the event; the platform
        /// reports the pen, mouse or touch device actually used.
        /// </summary>
        public Pointer Pointer { get; } = new Pointer(PointerDeviceType.Touch);
    }

    public sealed class KeyRoutedEventArgs : RoutedEventArgs
    {
        internal KeyRoutedEventArgs(VirtualKey key) { Key = key; }
        public VirtualKey Key { get; }
        /// <summary>
        /// Never set, so it always holds the default status; the platform fills in the repeat
        /// count, scan code and key states.
        /// </summary>
        public CorePhysicalKeyStatus KeyStatus { get; }
        public bool Handled { get; set; }
    }

    public sealed class TappedRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    public sealed class HoldingRoutedEventArgs : RoutedEventArgs
    {
        public bool Handled { get; set; }
    }

    /// <summary>Keeps the element that has the focus; moving it raises LostFocus and GotFocus.</summary>
    public static class FocusManager
    {
        private static Control _focused;

        public static object GetFocusedElement() => _focused;

        internal static void SetFocus(Control control, FocusState state)
        {
            if (_focused == control) return;
            var old = _focused;
            _focused = control;
            if (old != null)
            {
                old.FocusState = FocusState.Unfocused;
                old.RaiseLostFocus(new RoutedEventArgs());
            }
            if (control != null)
            {
                control.FocusState = state;
                control.RaiseGotFocus(new RoutedEventArgs());
            }
            // The on-screen keyboard comes up for an editable text box and goes when the focus leaves it.
            if (control is TextBox box && !box.IsReadOnly) InputPane.GetForCurrentView().Show();
            else InputPane.GetForCurrentView().TryHide();
        }
    }

    public enum InputScopeNameValue { Default = 0, EmailSmtpAddress = 5, Search = 50 }

    public sealed class InputScopeName : DependencyObject
    {
        public InputScopeName() { }
        public InputScopeName(InputScopeNameValue nameValue) { NameValue = nameValue; }
        public InputScopeNameValue NameValue { get; set; }
    }

    public sealed class InputScope : DependencyObject
    {
        public IList<InputScopeName> Names { get; } = new List<InputScopeName>();
    }
}

namespace Windows.Devices.Input
{
    public enum PointerDeviceType { Touch = 0 }
}
