// Stand-in for Windows.ApplicationModel (package, suspension), .Activation, .Core and .DataTransfer (share), as the phone shell drives them.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.ApplicationModel
{
    public struct PackageVersion
    {
        public ushort Major;
        public ushort Minor;
        public ushort Build;
        public ushort Revision;
    }

    public sealed class PackageId
    {
        internal PackageId() { }

        /// <summary>The app's version is its program's assembly version.</summary>
        public PackageVersion Version
        {
            get
            {
                var v = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version ?? new Version(1, 0, 0, 0);
                return new PackageVersion { Major = (ushort)v.Major, Minor = (ushort)v.Minor, Build = (ushort)Math.Max(0, v.Build), Revision = (ushort)Math.Max(0, v.Revision) };
            }
        }
    }

    public sealed class Package
    {
        private Package() { }
        public static Package Current { get; } = new Package();
        public PackageId Id { get; } = new PackageId();
    }

    public sealed class SuspendingDeferral
    {
        private readonly TaskCompletionSource<object> _done = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
        internal SuspendingDeferral() { }
        internal Task Done => _done.Task;
        public void Complete() => _done.TrySetResult(null);
    }

    public sealed class SuspendingOperation
    {
        internal readonly List<SuspendingDeferral> Deferrals = new List<SuspendingDeferral>();
        internal SuspendingOperation() { }

        public SuspendingDeferral GetDeferral()
        {
            var deferral = new SuspendingDeferral();
            Deferrals.Add(deferral);
            return deferral;
        }
    }

    public sealed class SuspendingEventArgs
    {
        internal SuspendingEventArgs() { }
        public SuspendingOperation SuspendingOperation { get; } = new SuspendingOperation();
    }
}

namespace Windows.ApplicationModel.Activation
{
    /// <summary>
    /// Only four activation kinds are defined here, while the Windows enum has many more, such as
    /// share target and file, so code can't name those kinds against this stub.
    /// </summary>
    public enum ActivationKind { Launch = 0, Search = 1, Protocol = 4, VoiceCommand = 1016 }
    /// <summary>
    /// The Windows enum also has ClosedByUser, which this stub lacks.
    /// </summary>
    public enum ApplicationExecutionState { NotRunning = 0, Running = 1, Suspended = 2, Terminated = 3 }

    /// <summary>
    /// Empty in this stub, unlike the Windows class, which has an ImageLocation rectangle and a
    /// Dismissed event.
    /// </summary>
    public sealed class SplashScreen
    {
        internal SplashScreen() { }
    }

    public interface IActivatedEventArgs
    {
        ActivationKind Kind { get; }
        ApplicationExecutionState PreviousExecutionState { get; }
        SplashScreen SplashScreen { get; }
    }

    public abstract class ActivatedEventArgsBase : IActivatedEventArgs
    {
        internal ActivatedEventArgsBase(ActivationKind kind, ApplicationExecutionState previous) { Kind = kind; PreviousExecutionState = previous; }
        public ActivationKind Kind { get; }
        public ApplicationExecutionState PreviousExecutionState { get; }
        public SplashScreen SplashScreen { get; } = new SplashScreen();
    }

    public sealed class LaunchActivatedEventArgs : ActivatedEventArgsBase
    {
        internal LaunchActivatedEventArgs(ApplicationExecutionState previous, string arguments, string tileId)
            : base(ActivationKind.Launch, previous) { Arguments = arguments; TileId = tileId; }
        public string Arguments { get; }
        public string TileId { get; }
    }

    public sealed class ProtocolActivatedEventArgs : ActivatedEventArgsBase
    {
        internal ProtocolActivatedEventArgs(ApplicationExecutionState previous, Uri uri) : base(ActivationKind.Protocol, previous) { Uri = uri; }
        public Uri Uri { get; }
    }

    public sealed class VoiceCommandActivatedEventArgs : ActivatedEventArgsBase
    {
        internal VoiceCommandActivatedEventArgs(ApplicationExecutionState previous, Windows.Media.SpeechRecognition.SpeechRecognitionResult result)
            : base(ActivationKind.VoiceCommand, previous) { Result = result; }
        public Windows.Media.SpeechRecognition.SpeechRecognitionResult Result { get; }
    }
}

namespace Windows.ApplicationModel.Core
{
    public sealed class CoreApplicationView
    {
        internal CoreApplicationView() { }
        public CoreWindow CoreWindow => Windows.UI.Xaml.Window.Current.CoreWindow;
        public CoreDispatcher Dispatcher => CoreDispatcher.Main;
    }

    public static class CoreApplication
    {
        public static CoreApplicationView MainView { get; } = new CoreApplicationView();
    }
}

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackagePropertySet
    {
        internal DataPackagePropertySet() { }
        public string Title { get; set; }
        public string Description { get; set; }
    }

    public sealed class DataPackage
    {
        public DataPackagePropertySet Properties { get; } = new DataPackagePropertySet();
        internal string Text { get; private set; }
        internal string Html { get; private set; }
        public void SetText(string value) => Text = value;
        public void SetHtmlFormat(string value) => Html = value;
    }

    /// <summary>
    /// Only Data is given here, whereas the Windows class also offers GetDeferral,
    /// FailWithDisplayText and Deadline.
    /// </summary>
    public sealed class DataRequest
    {
        internal DataRequest() { }
        public DataPackage Data { get; set; } = new DataPackage();
    }

    public sealed class DataRequestedEventArgs
    {
        internal DataRequestedEventArgs() { }
        public DataRequest Request { get; } = new DataRequest();
    }

    /// <summary>Share: the phone asks the app for its data package and shows it (the shell prints it).</summary>
    public sealed class DataTransferManager
    {
        private static readonly DataTransferManager Instance = new DataTransferManager();
        private DataTransferManager() { }

        public static DataTransferManager GetForCurrentView() => Instance;

        public event TypedEventHandler<DataTransferManager, DataRequestedEventArgs> DataRequested;

        /// <summary>
        /// Windows opens the system share pane, but this stub only queues Share on
        /// CoreDispatcher.Main, so DataRequested runs when that dispatcher gets to it.
        /// </summary>
        public static void ShowShareUI() => CoreDispatcher.Main.Post(() => Instance.Share());

        internal void Share()
        {
            var args = new DataRequestedEventArgs();
            var handler = DataRequested;
            if (handler == null)
            {
                Console.WriteLine("[share] nothing to share");
                return;
            }
            handler(this, args);
            var data = args.Request.Data;
            Console.WriteLine("[share] title: " + data.Properties.Title);
            Console.WriteLine("[share] description: " + data.Properties.Description);
            if (data.Text != null) Console.WriteLine("[share] text: " + data.Text.Replace("\n", "\n[share]   "));
            if (data.Html != null) Console.WriteLine("[share] html: " + HtmlFormatHelper.GetStaticFragment(data.Html));
        }
    }

    /// <summary>Wraps an HTML fragment in the clipboard HTML format (a header with byte offsets).</summary>
    public static class HtmlFormatHelper
    {
        private const string Header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
        private const string Start = "<!DOCTYPE html><html><body><!--StartFragment-->";
        private const string End = "<!--EndFragment--></body></html>";

        public static string CreateHtmlFormat(string htmlFragment)
        {
            var utf8 = global::System.Text.Encoding.UTF8;
            int headerLength = string.Format(Header, 0, 0, 0, 0).Length;
            int startHtml = headerLength, startFragment = startHtml + utf8.GetByteCount(Start);
            int endFragment = startFragment + utf8.GetByteCount(htmlFragment), endHtml = endFragment + utf8.GetByteCount(End);
            return string.Format(Header, startHtml, endHtml, startFragment, endFragment) + Start + htmlFragment + End;
        }

        /// <summary>
        /// Internal in this stub, while GetStaticFragment is public on the Windows class.
        /// </summary>
        internal static string GetStaticFragment(string htmlFormat)
        {
            int start = htmlFormat.IndexOf(Start, StringComparison.Ordinal), end = htmlFormat.IndexOf(End, StringComparison.Ordinal);
            return start < 0 || end < start ? htmlFormat : htmlFormat.Substring(start + Start.Length, end - start - Start.Length);
        }
    }
}
