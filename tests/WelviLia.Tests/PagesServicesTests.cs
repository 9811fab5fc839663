/*
 * Checks pages, phone services (tiles, share, launcher, email, voice, network, position) and the
 * suspend and terminate life cycle through scripted actions. Each test keeps one data folder
 * across its runs, so a later start sees what an earlier one saved. Tagged lines in the output
 * such as [tile], [share] or [dialog] show what the app asked the phone to do. RequestsOf
 * remembers how many requests the fixture had logged before a run and returns only the ones added
 * during it, so a test can read the query string or form the app sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static WelviLia.Tests.AppStartTests;

namespace WelviLia.Tests
{
    /// <summary>
    /// Pages, phone services and the app's life cycle, through the phone shell with scripted
    /// actions; what the app sent is read from the requests the stand-in server received.
    /// </summary>
    [Collection("App")]
    public class PagesServicesTests : IClassFixture<ServerFixture>, IDisposable
    {
        private readonly ServerFixture server;
        /// <summary>
        /// xUnit builds a new instance for each test, so the folder is per test and is removed in
        /// Dispose.
        /// </summary>
        private readonly string data = NewDataFolder();

        public PagesServicesTests(ServerFixture server)
        {
            this.server = server;
        }

        public void Dispose()
        {
            DeleteDataFolder(data);
        }

        /// <summary>Runs the app on this test's data folder (kept between starts).</summary>
        private string Run(string actions, params string[] args)
        {
            return RunIn(data, server.Address, actions, args);
        }

        private string Run(IDictionary<string, string> environment, string actions, params string[] args)
        {
            return RunIn(data, environment, server.Address, actions, args);
        }

        /// <summary>Runs the app and gives the requests the server received meanwhile.</summary>
        private List<string> RequestsOf(Func<string> run, out string output)
        {
            // xUnit runs the tests of one class one after another, so the entries past this count
            // are the ones logged during the run.
            int before = server.Requests.Count;
            output = run();
            return server.Requests.Skip(before).ToList();
        }

        [Fact]
        public void PinningPrintsTheTileWhoseArgumentsRunItAndPinningAgainUnpinsIt()
        {
            // The result page is pinned and then unpinned with a second tap; then, from home, the
            // Mathematics section is pinned.
            string output = Run(Query("2+2") + "tap pin\ntap pin\nback\ntap Mathematics\ntap pin\n");
            Assert.Contains("[tile] pinned \"2+2\" arguments: welvilia:///?i=2%2B2", output);
            // The unpin line must come after the first pin line; if either is missing the
            // comparison is false.
            Assert.True(output.IndexOf("[tile] unpinned \"2+2\"") > output.IndexOf("[tile] pinned"));
            const string section = "[tile] pinned \"Mathematics\" arguments: ";
            // If the line is missing, IndexOf gives -1 and at ends up one short of the prefix
            // length, which fails the next assertion.
            int at = output.IndexOf(section) + section.Length;
            Assert.True(at >= section.Length, output);
            // The tile's arguments run from the end of the prefix to the end of that line.
            string arguments = output.Substring(at, output.IndexOf('\n', at) - at);
            Assert.Equal("welvilia:///?e=Mathematics", arguments);
            // Starting as from that tile, with --tile and its arguments, opens the section.
            Assert.Contains("TextBlock #Category \"Mathematics\"", Screen(Run("screen\n", "--tile", arguments), 1));
        }

        [Fact]
        public void TileLaunchWhileRunningRunsItsLink()
        {
            // Links arriving through a launch while the app runs replace the current page.
            string output = Run("launch welvilia:///?i=3%2B3\nscreen\nlaunch welvilia:///?e=Mathematics\nscreen\n");
            AssertResult(Screen(output, 1), "3+3", "6");
            Assert.Contains("TextBlock #Category \"Mathematics\"", Screen(output, 2));
        }

        [Fact]
        public void LinksAndVoiceCommandsWhileRunningRunTheirQueries()
        {
            // A link opened while running, then a voice command with words, then one without
            // words.
            string output = Run("open welvilia:///?i=3%2B3\nscreen\nvoice WACompute 5*5\nscreen\nvoice WACompute\nscreen\n");
            AssertResult(Screen(output, 1), "3+3", "6");
            AssertResult(Screen(output, 2), "5*5", "25");
            // Without words the voice command runs a random example input.
            Assert.Contains("QueryResultView", Screen(output, 3));
            Assert.DoesNotContain("\"5*5\"", Screen(output, 3));
        }

        [Fact]
        public void ShareGivesTitleTextWebLinkAndAppLinkOfTheResult()
        {
            // A share before any query has nothing to give; after 2+2 the title, the web link with
            // the encoded input and the app link inside an href are printed.
            string output = Run("share\n" + Query("2+2") + "tap share\n");
            Assert.Contains("[share] nothing to share", output);
            Assert.Contains("[share] title: WelviLia - 2+2", output);
            Assert.Contains("[share]   http://www.welvilia.com/input/?i=2%2B2", output);
            Assert.Contains("href=\"welvilia:///?i=2%2B2\"", output);
        }

        [Fact]
        public void FeedbackIsPostedWithProgressAndThanks()
        {
            string output;
            // The feedback form is posted through the proxy to the fixture, with the name and the
            // comment as form fields.
            var requests = RequestsOf(() => Run(Query("2+2") + "tap feedback\ntype CommentsField nice\ntype NameField Ann\ntap send\nscreen\nanswer close\nscreen\n"), out output);
            Assert.Contains(requests, r => r.StartsWith("POST /input/sendmessage.jsp?i=2%2B2") && r.Contains("Name=Ann") && r.Contains("Message=nice"));
            Assert.Contains("[status] progress: submitting feedback...", output);
            Assert.Contains("[dialog] Thanks for sending us a message!", Screen(output, 1));
            Assert.Contains("QueryResultView", Screen(output, 2));
        }

        [Fact]
        public void FeedbackWithoutAQueryIsNotSent()
        {
            string output;
            // Without a query the form is not posted, and the app shows its no-connection dialog
            // instead.
            var requests = RequestsOf(() => Run("tap feedback\ntype CommentsField nice\ntap send\n"), out output);
            Assert.DoesNotContain(requests, r => r.Contains("sendmessage"));
            Assert.Contains("[dialog] No internet connection", output);
        }

        [Fact]
        public void FeedbackFormComesBackAfterTermination()
        {
            // Terminating in the middle of typing saves the page and the field, and the next start
            // shows them again.
            Run(Query("2+2") + "tap feedback\ntype CommentsField half written\nterminate\n");
            string screen = Screen(Run("screen\n"), 1);
            Assert.Contains("FeedbackPage", screen);
            Assert.Contains("TextBox #CommentsField comments: \"half written\"", screen);
        }

        [Fact]
        public void SettingsGoIntoTheNextQueryAndAreKept()
        {
            string output;
            // Units index 1 is Metric, the font size becomes 1.5 and the custom keyboard is turned
            // off, all before the query is sent.
            var requests = RequestsOf(() => Run(
                "tap settings\nselect unitsDropdown 1\nset fontSize 1.5\ntoggle keyboardEnabled\nback\n" + Query("2+2")), out output);
            string query = requests.First(r => r.StartsWith("GET /v2/query"));
            Assert.Contains("units=metric", query);
            // The magnification times the display's scale factor (1.8 on this phone).
            Assert.Contains("mag=2.7&", query);

            // A later start shows the settings as they were left.
            string screen = Screen(Run("tap settings\nscreen\n"), 1);
            Assert.Contains("ComboBox #unitsDropdown Units: \"Metric\"", screen);
            Assert.Contains("Slider #fontSize Font size: 1.5", screen);
            Assert.Contains("ToggleSwitch #keyboardEnabled Custom keyboard: Off", screen);
        }

        [Fact]
        public void AboutShowsTheVersionAndOpensItsLinks()
        {
            // Links are tapped by their visible text, and each one is printed as a launcher line.
            string output = Run("tap about\nscreen\ntap Privacy Policy\ntap Terms of Use\ntap Rate\n");
            string screen = Screen(output, 1);
            Assert.Contains("AboutPage", screen);
            Assert.Contains("TextBlock \"1.0.0.0\"", screen);
            Assert.Contains("[launcher] http://www.welvilia.com/privacy/", output);
            Assert.Contains("[launcher] http://www.welvilia.com/termsofuse/", output);
            Assert.Contains("[launcher] ms-windows-store:reviewapp", output);
        }

        [Fact]
        public void TipsOpenFromAboutAndFromTheAppBarAndBackLeavesThem()
        {
            string output = Run("tap about\ntap Tips\nscreen\nback\nscreen\nback\ntap tips\nscreen\nback\nscreen\n");
            Assert.Contains("TipsPage", Screen(output, 1));
            Assert.Contains("AboutPage", Screen(output, 2));
            Assert.Contains("TipsPage", Screen(output, 3));
            Assert.Contains("HomePageView", Screen(output, 4));
        }

        [Fact]
        public void DebugQueryOpensTheLogPageWhoseLogIsMailedAndCleared()
        {
            string debug = Query("com.welvilia.debug");
            // The debug query opens the debug page; the log is switched on, a query is logged, and
            // the log is mailed, cleared and mailed again. The whole output is checked, so the
            // test does not tie each email or dialog line to one particular tap.
            string output = Run(debug + "screen\ntoggle LogToggle\nback\n" + Query("2+2") + debug + "tap EmailLog\ntap ClearLog\ntap EmailLog\n");
            Assert.Contains("DebugPage", Screen(output, 1));
            Assert.Contains("[email] to: support@welvilia.com", output);
            Assert.Contains("[email] attachment: waappdiag.log", output);
            Assert.Contains("[dialog] Error creating email.", output);
        }

        [Fact]
        public void ExtendedKeyboardShowsWithTheQueryBoxAndInsertsItsKeys()
        {
            // Typing shows the extended keyboard with its tutorial; tapping π adds a character,
            // and after a query, typing again brings the keyboard back.
            string output = Run("type QueryBox 2+\nscreen\ntap π\ntap KeyboardTutorial\nscreen\nkey QueryBox Enter\ntype QueryBox x\nscreen\n");
            string first = Screen(output, 1);
            Assert.Contains("ExtendedKeyboard #ExtKeyboardControl", first);
            Assert.Contains("KeyboardTutorial #KeyboardTutorial", first);
            string second = Screen(output, 2);
            Assert.Contains("TextBox #QueryBox \"2+π\"", second);
            Assert.DoesNotContain("KeyboardTutorial", second);
            // The tutorial shows only the first time.
            Assert.Contains("ExtendedKeyboard #ExtKeyboardControl", Screen(output, 3));
            Assert.DoesNotContain("KeyboardTutorial", Screen(output, 3));
        }

        [Fact]
        public void BackWalksThePagesAndLeavesTheAppAtTheStart()
        {
            // An example of the section opens its result; three backs walk back through
            // Mathematics and home and then close the app.
            string output = Run("tap Mathematics\ntap 2+2\nback\nscreen\nback\nscreen\nback\n");
            Assert.Contains("TextBlock #Category \"Mathematics\"", Screen(output, 1));
            Assert.Contains("HomePageView", Screen(output, 2));
            Assert.Contains("[phone] the app closed itself", output);
        }

        [Fact]
        public void SuspendKeepsThePageAndTerminationRestoresItFromTheSavedFiles()
        {
            // Suspend and resume keep the result page; after terminate, the next start rebuilds
            // both the page and the back stack, so back leads to Mathematics.
            string output = Run("tap Mathematics\ntap 2+2\nsuspend\nresume\nscreen\nterminate\n");
            AssertResult(Screen(output, 1), "2+2", "4");
            output = Run("screen\nback\nscreen\n");
            AssertResult(Screen(output, 1), "2+2", "4");
            Assert.Contains("TextBlock #Category \"Mathematics\"", Screen(output, 2));

            // An example page on top when terminated runs its inputs after the restore.
            Run("tap Mathematics\nterminate\n");
            // After the restore, ExampleInput 1 of Mathematics is 125/5, which gives 25.
            AssertResult(Screen(Run("tap ExampleInput 1\nscreen\n"), 1), "125/5", "25");
        }

        [Fact]
        public void OfflineQueriesAreNotSent()
        {
            string output;
            // The query typed offline is not sent; after network on, Enter sends the text still in
            // the box, so exactly one query request reaches the server.
            var requests = RequestsOf(() => Run("network off\n" + Query("2+2") + "screen\nnetwork on\nkey QueryBox Enter\nscreen\n"), out output);
            Assert.Contains("HomePageView", Screen(output, 1));
            AssertResult(Screen(output, 2), "2+2", "4");
            Assert.Single(requests, r => r.StartsWith("GET /v2/query"));

            // Offline at a first start, a link leaves the home page shown.
            var offline = new Dictionary<string, string> { { "WINRT_NETWORK", "off" } };
            output = Run(offline, "screen\n", "welvilia:///?i=2%2B2");
            Assert.Contains("HomePageView", Screen(output, 1));
        }

        [Fact]
        public void PositionIsSentWithTheQueryWhenAvailable()
        {
            string output;
            var position = new Dictionary<string, string> { { "WINRT_POSITION", "40.1,-88.2" } };
            // The position 40.1,-88.2 is sent URL-encoded, with the comma as %2C.
            var located = RequestsOf(() => Run(position, Query("2+2")), out output);
            Assert.Contains("latlong=40.1%2C-88.2", located.First(r => r.StartsWith("GET /v2/query")));
            // Without WINRT_POSITION no latlong parameter is added to the query.
            var unlocated = RequestsOf(() => Run(Query("2+2")), out output);
            Assert.DoesNotContain("latlong", unlocated.First(r => r.StartsWith("GET /v2/query")));
        }
    }
}
