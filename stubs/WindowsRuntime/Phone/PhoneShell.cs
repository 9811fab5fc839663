// Stand-in for the phone around the app: activation from the command line, the UI thread's loop, and the user's actions read from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.ApplicationModel.DataTransfer;
using Windows.Media.SpeechRecognition;
using Windows.Networking.Connectivity;
using Windows.Phone.UI.Input;
using Windows.System;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.StartScreen;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;

namespace Windows.Phone
{
    internal static class PhoneShell
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(300), MaxWait = TimeSpan.FromSeconds(15);
        private static bool _exit, _suspended;
        private static int _httpInFlight;
        private static long _httpLastStop;

        /// <summary>The phone's own records (pinned tiles, the terminated marker), beside the app's data.</summary>
        internal static string ShellFolder =>
            Path.Combine(Environment.GetEnvironmentVariable("WINRT_APPDATA") ?? Path.Combine(Directory.GetCurrentDirectory(), ".appdata"), "phone");

        private static string TerminatedMarker => Path.Combine(ShellFolder, "terminated");

        internal static void RequestExit()
        {
            Console.WriteLine("[phone] the app closed itself");
            _exit = true;
        }

        internal static void Run(ApplicationInitializationCallback callback)
        {
            // Without a region (LANG=C) the culture is the invariant one; the phone's is en-US.
            if (string.IsNullOrEmpty(CultureInfo.CurrentCulture.Name))
            {
                var culture = new CultureInfo("en-US");
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
            }
            var dispatcher = CoreDispatcher.Main;
            dispatcher.Attach();
            DiagnosticListener.AllListeners.Subscribe(new HttpWatcher());

            var previous = File.Exists(TerminatedMarker) ? ApplicationExecutionState.Terminated : ApplicationExecutionState.NotRunning;
            if (previous == ApplicationExecutionState.Terminated) File.Delete(TerminatedMarker);
            var args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            if (args.Length > 0 && args[0] != "--tile" && !Uri.IsWellFormedUriString(args[0], UriKind.Absolute))
            {
                Console.Error.WriteLine("usage: [URI | --tile ARGUMENTS]");
                Environment.Exit(2);
            }
            dispatcher.Post(() =>
            {
                callback(new ApplicationInitializationCallbackParams());
                if (args.Length == 0) Launch("", previous);
                else if (args[0] == "--tile") Launch(string.Join(" ", args.Skip(1)), previous);
                else Application.Current.CallOnActivated(new ProtocolActivatedEventArgs(previous, new Uri(args[0])));
            });
            Settle();

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            while (!_exit)
            {
                string line;
                while (!lines.TryTake(out line, 20))
                {
                    if (lines.IsCompleted)
                    {
                        // End of input: the app ends once its queued work is done.
                        Settle();
                        return;
                    }
                    dispatcher.RunUntilEmpty();
                    if (_exit) return;
                }
                if (string.IsNullOrWhiteSpace(line)) continue;
                try { Do(line.Trim()); }
                catch (ShellException e) { Console.WriteLine("[shell] " + e.Message); }
                catch (Exception e) { Application.ReportUnhandled(e); }
                Settle();
            }
        }

        private static void Launch(string arguments, ApplicationExecutionState previous)
        {
            // Every secondary-tile launch gets the id "Tile" here, whereas Windows passes that
            // tile's own id; the main tile's id is "App" in both.
            var tileId = arguments == "" ? "App" : "Tile";
            Application.Current.CallOnLaunched(new LaunchActivatedEventArgs(previous, arguments, tileId));
        }

        /// <summary>Runs the UI thread until no work has been queued for a moment, no web request is open (and the UI thread has
        /// had a turn after the last one ended, or 2 s have passed), no thread-pool work is queued and no async handler is still
        /// running, unless it waits for a dialog's answer (at most 15 s).</summary>
        private static void Settle()
        {
            var dispatcher = CoreDispatcher.Main;
            var until = DateTime.UtcNow + MaxWait;
            while (DateTime.UtcNow < until && !_exit)
            {
                dispatcher.RunUntilEmpty();
                bool handlersDone = Volatile.Read(ref dispatcher.PendingOperations) == 0 || MessageDialog.Open.Count > 0;
                var lastStop = new DateTime(Interlocked.Read(ref _httpLastStop), DateTimeKind.Utc);
                bool answered = dispatcher.LastActivity > lastStop || DateTime.UtcNow - lastStop > TimeSpan.FromSeconds(2);
                if (Volatile.Read(ref _httpInFlight) == 0 && answered && ThreadPool.PendingWorkItemCount == 0 && handlersDone
                    && dispatcher.IsEmpty && DateTime.UtcNow - dispatcher.LastActivity >= Quiet) return;
                dispatcher.WaitForWork(20);
            }
        }

        private sealed class ShellException : Exception
        {
            public ShellException(string message) : base(message) { }
        }

        #region Actions
        private static void Do(string line)
        {
            var parts = line.Split(' ', 2);
            var verb = parts[0];
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            string First() => rest.Split(' ', 2)[0];
            string Second() => rest.Contains(' ') ? rest.Split(' ', 2)[1] : "";
            switch (verb)
            {
                case "screen":
                    Screen.Print();
                    break;
                case "type":
                {
                    var box = Find<TextBox>(First());
                    box.Focus(FocusState.Pointer);
                    box.Text = Second();
                    box.SelectionStart = box.Text.Length;
                    break;
                }
                case "key":
                {
                    var element = Find<UIElement>(First());
                    (element as Control)?.Focus(FocusState.Keyboard);
                    if (!Enum.TryParse<VirtualKey>(Second(), true, out var key)) throw new ShellException("unknown key: " + Second());
                    element.RaiseKeyDown(new KeyRoutedEventArgs(key));
                    element.RaiseKeyUp(new KeyRoutedEventArgs(key));
                    break;
                }
                case "tap":
                    Tap(rest);
                    break;
                case "hold":
                    Target(rest, out _).RaiseHolding(new HoldingRoutedEventArgs());
                    break;
                case "select":
                {
                    // "NAME INDEX [NTH]": NTH picks one of several selectors of that name.
                    string[] at = Second().Split(' ');
                    var selectors = Screen.FindAll(First()).OfType<Selector>().ToList();
                    int nth = at.Length > 1 ? Index(at[1]) : 0;
                    if (nth < 0 || nth >= selectors.Count) throw new ShellException("no Selector " + nth + " named '" + First() + "' is shown");
                    selectors[nth].SelectedIndex = Index(at[0]);
                    break;
                }
                case "toggle":
                {
                    var toggle = Find<ToggleSwitch>(First());
                    toggle.IsOn = !toggle.IsOn;
                    break;
                }
                case "set":
                    Set(Find<UIElement>(First()), Second());
                    break;
                case "back":
                    // Back first closes what is open over the page.
                    if (MessageDialog.Open.Count > 0) MessageDialog.Open.Last().Answer(MessageDialog.Open.Last().CancelCommand);
                    else if (FlyoutBase.OpenFlyouts.Count > 0) FlyoutBase.OpenFlyouts.Last().Hide();
                    else if (!HardwareButtons.PressBack())
                    {
                        Console.WriteLine("[phone] back: the app is left");
                        if (!_suspended) Suspend();
                        _exit = true;
                    }
                    break;
                case "answer":
                {
                    var dialog = MessageDialog.Open.LastOrDefault() ?? throw new ShellException("no dialog is open");
                    var command = dialog.Choices.FirstOrDefault(c => string.Equals(c.Label, rest, StringComparison.OrdinalIgnoreCase))
                        ?? throw new ShellException("the dialog has no command '" + rest + "'");
                    dialog.Answer(command);
                    break;
                }
                case "share":
                    DataTransferManager.GetForCurrentView().Share();
                    break;
                case "network":
                    if (rest != "on" && rest != "off") throw new ShellException("network on|off");
                    NetworkInformation.SetConnected(rest == "on");
                    Console.WriteLine("[phone] network " + rest);
                    break;
                case "launch":
                    Launch(rest, State);
                    Resumed();
                    break;
                case "open":
                    if (!Uri.TryCreate(rest, UriKind.Absolute, out var uri)) throw new ShellException("not a URI: " + rest);
                    Application.Current.CallOnActivated(new ProtocolActivatedEventArgs(State, uri));
                    Resumed();
                    break;
                case "voice":
                {
                    var words = Second();
                    var properties = new Dictionary<string, IReadOnlyList<string>>();
                    if (words != "") properties["naturallanguage"] = new[] { words };
                    var result = new SpeechRecognitionResult
                    {
                        Text = words, RulePath = new[] { First() },
                        SemanticInterpretation = new SpeechRecognitionSemanticInterpretation { Properties = properties }
                    };
                    Application.Current.CallOnActivated(new VoiceCommandActivatedEventArgs(State, result));
                    Resumed();
                    break;
                }
                case "suspend":
                    if (!_suspended) Suspend();
                    break;
                case "resume":
                    if (_suspended)
                    {
                        Resumed();
                        Console.WriteLine("[phone] resumed");
                    }
                    break;
                case "terminate":
                    if (!_suspended) Suspend();
                    Directory.CreateDirectory(ShellFolder);
                    File.WriteAllText(TerminatedMarker, "");
                    Console.WriteLine("[phone] terminated");
                    _exit = true;
                    break;
                case "quit":
                    _exit = true;
                    break;
                default:
                    throw new ShellException("unknown action: " + verb);
            }
        }

        private static ApplicationExecutionState State => _suspended ? ApplicationExecutionState.Suspended : ApplicationExecutionState.Running;

        private static void Resumed()
        {
            if (!_suspended) return;
            _suspended = false;
            Application.Current.RaiseResuming();
        }

        /// <summary>Raises Suspending and waits (running the UI thread) until every deferral is complete.</summary>
        private static void Suspend()
        {
            var args = new SuspendingEventArgs();
            Application.Current.RaiseSuspending(args);
            var all = Task.WhenAll(args.SuspendingOperation.Deferrals.Select(d => d.Done));
            var until = DateTime.UtcNow + MaxWait;
            while (!all.IsCompleted && DateTime.UtcNow < until)
            {
                CoreDispatcher.Main.RunUntilEmpty();
                CoreDispatcher.Main.WaitForWork(20);
            }
            _suspended = true;
            Console.WriteLine("[phone] suspended");
        }

        private static int Index(string text) =>
            int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : throw new ShellException("not an index: " + text);

        /// <summary>"NAME [INDEX]": the INDEX-th item of a list of that name, or the INDEX-th element of that name.</summary>
        private static UIElement Target(string rest, out (ItemsControl List, int Index)? item)
        {
            item = null;
            var words = rest.Split(' ');
            string name = rest;
            int? index = null;
            if (words.Length > 1 && int.TryParse(words[words.Length - 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var i))
            {
                index = i;
                name = string.Join(" ", words.Take(words.Length - 1));
            }
            var found = Screen.FindAll(name);
            if (found.Count == 0) throw new ShellException("nothing named '" + name + "' is shown");
            if (index == null) return found[0];
            if (found.Count == 1 && found[0] is ItemsControl list)
            {
                if (index < 0 || index >= list.ItemElements.Count) throw new ShellException(name + " has no item " + index);
                item = (list, index.Value);
                return list.ItemElements[index.Value];
            }
            if (index < 0 || index >= found.Count) throw new ShellException("only " + found.Count + " elements named '" + name + "' are shown");
            return found[index.Value];
        }

        private static T Find<T>(string name) where T : class
        {
            var found = Screen.FindAll(name).OfType<T>().FirstOrDefault();
            return found ?? throw new ShellException("no " + typeof(T).Name + " named '" + name + "' is shown");
        }

        private static void Tap(string rest)
        {
            var element = Target(rest, out var item);
            // A finger on a composite element without its own tap handler lands on the one button inside it.
            if (item == null && !(element is ButtonBase || element is ToggleSwitch) && !element.HasTappedHandler)
            {
                var buttons = Screen.Inside(element).Where(e => e is ButtonBase || e is ToggleSwitch).ToList();
                if (buttons.Count == 1) element = buttons[0];
            }
            // A finger on a button's content presses the button; on an item's content, the item.
            for (var e = element; e != null && item == null; e = e.VisualParent)
            {
                switch (e)
                {
                    case ButtonBase button:
                        if (!button.CanClick) throw new ShellException("'" + rest + "' is disabled");
                        // App bar buttons sit outside the page and, like buttons that are no tab stop, leave the focus where it is.
                        if (!(button is AppBarButton) && button.IsTabStop) button.Focus(FocusState.Pointer);
                        button.RaiseClick();
                        return;
                    case MenuFlyoutItem menuItem:
                        foreach (var flyout in FlyoutBase.OpenFlyouts.ToList()) flyout.Hide();
                        menuItem.RaiseClick();
                        return;
                    case ToggleSwitch toggle:
                        toggle.IsOn = !toggle.IsOn;
                        return;
                    case TextBox box:
                        box.Focus(FocusState.Pointer);
                        return;
                }
                if (e.ItemOwner != null)
                    item = (e.ItemOwner, e.ItemOwner.ItemElements.ToList().IndexOf(e));
            }
            if (item is (Selector selector, int index) && !(selector is Pivot || selector is FlipView)) selector.SelectedIndex = index;
            element.RaisePointerPressed(new PointerRoutedEventArgs());
            element.RaisePointerReleased(new PointerRoutedEventArgs());
            element.RaiseTapped(new TappedRoutedEventArgs());
        }

        private static void Set(UIElement element, string value)
        {
            switch (element)
            {
                case RangeBase range:
                    range.Value = double.Parse(value, CultureInfo.InvariantCulture);
                    break;
                case ToggleSwitch toggle:
                    toggle.IsOn = value == "on" || value == "true" || value == "True";
                    break;
                case TextBox box:
                    box.Text = value;
                    break;
                case Selector selector:
                    selector.SelectedIndex = Index(value);
                    break;
                default:
                    throw new ShellException("cannot set a " + element.GetType().Name);
            }
        }
        #endregion

        /// <summary>Counts the web requests in flight (System.Net.Http reports them to diagnostic listeners).</summary>
        private sealed class HttpWatcher : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this, (name, a, b) => true);
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref _httpInFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    Interlocked.Exchange(ref _httpLastStop, DateTime.UtcNow.Ticks);
                    Interlocked.Decrement(ref _httpInFlight);
                }
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
