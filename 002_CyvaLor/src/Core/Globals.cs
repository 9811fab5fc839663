/*
 * Shared delegate types for parameterless, double and Rectangle events, with extension methods
 * that invoke a handler only when one is attached, plus a global platform flag.
 */
using Windows.UI;
using Windows.UI.Xaml.Shapes;

namespace CyvaLor.Core
{
    public static class Globals
    {
        public delegate void NoParamsEventHandler();
        public delegate void DoubleParamEventHandler(double d);
        public delegate void RectangleParamEventHandler(Rectangle r);

        /// <summary>
        /// Because this is an extension method, calling it on a null event field does nothing
        /// instead of throwing.
        /// </summary>
        public static void RaiseIfNotNull(this NoParamsEventHandler handler)
        {
            if (handler != null)
            {
                handler();
            }
        }

        public static void RaiseIfNotNull(this DoubleParamEventHandler handler, double d)
        {
            if (handler != null)
            {
                handler(d);
            }
        }

        public static void RaiseIfNotNull(this RectangleParamEventHandler handler, Rectangle r)
        {
            if (handler != null)
            {
                handler(r);
            }
        }

        /// <summary>
        /// Defaults to false until assigned.
        /// </summary>
        public static bool IsWindowsPhoneApp;
    }
}
