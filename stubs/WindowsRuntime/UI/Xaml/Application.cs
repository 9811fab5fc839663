// Stand-in for Windows.UI.Xaml.Application: the app object, its activation and lifetime events, XAML loading and the start-up through the phone shell.
using System;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml
{
    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);
    public delegate void SuspendingEventHandler(object sender, SuspendingEventArgs e);

    public sealed class ApplicationInitializationCallbackParams
    {
        internal ApplicationInitializationCallbackParams() { }
    }

    public class Application
    {
        private ResourceDictionary _resources;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public ResourceDictionary Resources
        {
            get => _resources ??= new ResourceDictionary();
            set => _resources = value;
        }

        internal bool HasResources => _resources != null;

        public event SuspendingEventHandler Suspending;
        public event EventHandler<object> Resuming;

        /// <summary>Plays the phone: creates the app, activates it from the command line and runs the user's actions from standard input.</summary>
        public static void Start(ApplicationInitializationCallback callback) => Windows.Phone.PhoneShell.Run(callback);

        public static void LoadComponent(object component, Uri resourceLocator) => XamlLoader.Load(component, resourceLocator);

        public static void LoadComponent(object component, Uri resourceLocator, ComponentResourceLocation componentResourceLocation) =>
            XamlLoader.Load(component, resourceLocator);

        public void Exit() => Windows.Phone.PhoneShell.RequestExit();

        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }
        protected virtual void OnActivated(IActivatedEventArgs args) { }

        internal void CallOnLaunched(LaunchActivatedEventArgs args) => OnLaunched(args);
        internal void CallOnActivated(IActivatedEventArgs args) => OnActivated(args);
        internal void RaiseSuspending(SuspendingEventArgs args) => Suspending?.Invoke(this, args);
        internal void RaiseResuming() => Resuming?.Invoke(this, null);

        /// <summary>An exception escaped to the UI thread's loop: it is reported.</summary>
        internal static void ReportUnhandled(Exception exception) =>
            Console.Error.WriteLine("Unhandled exception on the UI thread: " + exception);
    }
}
