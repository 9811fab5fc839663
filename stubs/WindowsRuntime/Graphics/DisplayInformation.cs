// Stand-in for Windows.Graphics.Display: the display of a 720p phone.
namespace Windows.Graphics.Display
{
    public sealed class DisplayInformation
    {
        private static readonly DisplayInformation Instance = new DisplayInformation();
        private DisplayInformation() { }
        public static DisplayInformation GetForCurrentView() => Instance;
        public float RawDpiY => 306f;
        public double RawPixelsPerViewPixel => 1.8;
    }
}
