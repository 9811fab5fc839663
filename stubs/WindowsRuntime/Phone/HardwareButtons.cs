// Stand-in for Windows.Phone.UI.Input: the phone's hardware back button, pressed by the shell's `back`.
using System;

namespace Windows.Phone.UI.Input
{
    public sealed class BackPressedEventArgs
    {
        internal BackPressedEventArgs() { }
        public bool Handled { get; set; }
    }

    public static class HardwareButtons
    {
        public static event EventHandler<BackPressedEventArgs> BackPressed;

        /// <summary>Presses back; true when the app handled it.</summary>
        internal static bool PressBack()
        {
            var args = new BackPressedEventArgs();
            BackPressed?.Invoke(null, args);
            return args.Handled;
        }
    }
}
