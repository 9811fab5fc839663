// Stand-in for Windows.UI.ViewManagement: the phone's status bar, application view and on-screen keyboard pane, all plain.
using Windows.Foundation;

namespace Windows.UI.ViewManagement
{
    public enum ApplicationViewBoundsMode { UseVisible = 0, UseCoreWindow = 1 }

    public sealed class ApplicationView
    {
        private static readonly ApplicationView Instance = new ApplicationView();
        private ApplicationView() { }
        public static ApplicationView GetForCurrentView() => Instance;
        public bool SetDesiredBoundsMode(ApplicationViewBoundsMode boundsMode) => true;
    }

    public sealed class StatusBarProgressIndicator
    {
        internal StatusBarProgressIndicator() { }
        public string Text { get; set; }
        public IAsyncAction ShowAsync() => AsyncInfo.Completed();
        public IAsyncAction HideAsync() => AsyncInfo.Completed();
    }

    public sealed class StatusBar
    {
        private static readonly StatusBar Instance = new StatusBar();
        private StatusBar() { }
        public static StatusBar GetForCurrentView() => Instance;
        public double BackgroundOpacity { get; set; }
        public StatusBarProgressIndicator ProgressIndicator { get; } = new StatusBarProgressIndicator();
        public IAsyncAction ShowAsync() => AsyncInfo.Completed();
        public IAsyncAction HideAsync() => AsyncInfo.Completed();
    }

    public sealed class InputPaneVisibilityEventArgs
    {
        internal InputPaneVisibilityEventArgs() { }
        public Rect OccludedRect { get; }
        public bool EnsuredFocusedElementInView { get; set; }
    }

    public sealed class InputPane
    {
        private static readonly InputPane Instance = new InputPane();
        private InputPane() { }
        public static InputPane GetForCurrentView() => Instance;
        public Rect OccludedRect { get; }
        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Showing;
        public event TypedEventHandler<InputPane, InputPaneVisibilityEventArgs> Hiding;
        public bool TryHide() => true;
        public bool TryShow() => true;
    }
}
