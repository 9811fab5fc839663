// Stand-in for Windows.UI.ViewManagement: the phone's status bar, application view and on-screen keyboard pane, all plain.
using System;
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
    public enum ApplicationViewBoundsMode { UseVisible = 0, UseCoreWindow = 1 }

    public sealed class ApplicationView
    {
        private static readonly ApplicationView Instance = new ApplicationView();
        private ApplicationView() { }
        public static ApplicationView GetForCurrentView() => Instance;
        /// <summary>
        /// Ignores the mode and always returns true; in Windows the mode changes the bounds the
        /// page is laid out in.
        /// </summary>
        public bool SetDesiredBoundsMode(ApplicationViewBoundsMode boundsMode) => true;
    }

    public sealed class StatusBarProgressIndicator
    {
        internal StatusBarProgressIndicator() { }
        public string Text { get; set; }

        public IAsyncAction ShowAsync()
        {
            Console.WriteLine("[status] progress: " + Text);
            return AsyncInfo.Completed();
        }

        public IAsyncAction HideAsync()
        {
            Console.WriteLine("[status] progress hidden");
            return AsyncInfo.Completed();
        }
    }

    public sealed class StatusBar
    {
        private static readonly StatusBar Instance = new StatusBar();
        private StatusBar() { }
        public static StatusBar GetForCurrentView() => Instance;
        public double BackgroundOpacity { get; set; }
        public StatusBarProgressIndicator ProgressIndicator { get; } = new StatusBarProgressIndicator();
        /// <summary>
        /// Showing and hiding do nothing and complete at once, while on a phone running Windows
        /// they change whether the status bar is visible.
        /// </summary>
        public IAsyncAction ShowAsync() => AsyncInfo.Completed();
        public IAsyncAction HideAsync() => AsyncInfo.Completed();
    }

    public sealed class InputPaneVisibilityEventArgs
    {
        internal InputPaneVisibilityEventArgs(Rect occludedRect) { OccludedRect = occludedRect; }
        public Rect OccludedRect { get; }
        public bool EnsuredFocusedElementInView { get; set; }
    }

    /// <summary>The on-screen keyboard: it covers the lower part of the window while a text box has the focus.</summary>
    public sealed class InputPane
    {
        private const double KeyboardHeight = 280;
        private static readonly InputPane Instance = new InputPane();
        private bool _shown;
        private InputPane() { }
        public static InputPane GetForCurrentView() => Instance;

        public Rect OccludedRect
        {
            get
            {
                var window = Windows.UI.Xaml.Window.Current.Bounds;
                return _shown ? new Rect(0, window.Height - KeyboardHeight, window.Width, KeyboardHeight) : new Rect(0, 0, 0, 0);
            }
        }

        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Showing;
        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Hiding;

        internal void Show()
        {
            _shown = true;
            Showing?.Invoke(this, new InputPaneVisibilityEventArgs(OccludedRect));
        }

        public bool TryHide()
        {
            if (_shown)
            {
                _shown = false;
                Hiding?.Invoke(this, new InputPaneVisibilityEventArgs(OccludedRect));
            }
            return true;
        }
    }
}
