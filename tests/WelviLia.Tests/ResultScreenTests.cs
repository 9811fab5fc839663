/*
 * Runs the app through AppStartTests' Run, with a script of newline-ended actions ("screen",
 * "tap", "select", "type", "key"), against the fixture's server. Each test then checks the printed
 * screen dumps, picked by Screen by their position counting from 1, and the "[launcher]" lines the
 * app prints when it opens a link. Most tests run several queries or actions in one app run and
 * check the dump after each step. RunWithServer starts a second server of its own for the cases
 * that need settings other than the fixture's.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using static WelviLia.Tests.AppStartTests;

namespace WelviLia.Tests
{
    /// <summary>
    /// The result page as the library's views show it, through the phone shell: the app runs a
    /// query from the query bar and the actions work inside the shown result. It shares the app
    /// tests' collection, so one app process runs at a time.
    /// </summary>
    [Collection("App")]
    public class ResultScreenTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public ResultScreenTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ResultPodShowsItsStateButtonImagesAndRelatedQueries()
        {
            // Dump 1 is the one taken right after the query; the related queries appear there too,
            // in NextStepsView.
            string screen = Screen(Run(server.Address, Query("2+2") + "screen\n"), 1);
            Assert.Contains("TextBlock #PodTitle \"Result\"", screen);
            Assert.Contains("TextBlock #Plaintext \"4\"", screen);
            Assert.Contains("Button #StateButton \"More digits\"", screen);
            // Only the ImageCache prefix is checked, so the test does not depend on the cached
            // file's name.
            Assert.Contains("Image #ImageContent \"ms-appdata:///local/ImageCache/", screen);
            Assert.Contains("NextStepsView", screen);
            Assert.Contains("Button #RelatedQuery \"4 in binary\"", screen);
            Assert.Contains("Button #RelatedQuery \"4 squared\"", screen);
        }

        [Fact]
        public void InfoButtonShowsTheQueryInformationInItsPopup()
        {
            string screen = Screen(Run(server.Address, Query("hellllo world") + "tap InfoButton\nscreen\n"), 1);
            // The popup's text is searched only between the popup and the page content, so a match
            // inside the page itself does not count; this relies on the popup being dumped before
            // CurrentContentControl.
            int popup = screen.IndexOf("Popup #InfoPopup"), page = screen.IndexOf("ContentControl #CurrentContentControl");
            // The inner quotes come escaped in the dump, so they appear here as backslash and
            // quote.
            Assert.Contains("TextBlock \"Interpreting \\\"hellllo\\\" as \\\"hello\\\"\"", screen.Substring(popup, page - popup));
        }

        [Fact]
        public void AnotherAssumptionValueShowsTheNewInterpretation()
        {
            // Dump 1 is taken before the selection and dump 2 after it, so the same assumption is
            // checked under both interpretations.
            string output = Run(server.Address, Query("paris") + "screen\nselect AssumptionValues 2\nscreen\n");
            Assert.Contains("\"Assuming \\\"paris\\\" is a word.\"", Screen(output, 1));
            string screen = Screen(output, 2);
            Assert.Contains("\"Assuming \\\"paris\\\" is a city.\"", screen);
            Assert.Contains("TextBlock #Plaintext \"paris (city)\"", screen);
        }

        [Fact]
        public void FormulaAssumptionsShowEachPartAndAskAgainOnAChoiceOrAnEditedVariable()
        {
            // The script gives four dumps: the first answer, then the dumps after choosing to
            // calculate b, after typing 12 into the variable box and pressing Enter, and after
            // choosing the optional term.
            string output = Run(server.Address, Query("a = b*c; d = a + 1; b = 2; c = 3") + "screen\nselect AssumptionValues 1\nscreen\n"
                + "type InputBoxAssumption 12\nkey InputBoxAssumption Enter\nscreen\nselect AssumptionValues 2 3\nscreen\n");
            string screen = Screen(output, 1);
            Assert.Contains("TextBlock #Plaintext \"a = 6\"", screen);
            Assert.Contains("TextBlock \"Calculate \"", screen);
            Assert.Contains("TextBlock \"Use d = a + 1\"", screen);
            Assert.Contains("TextBox #InputBoxAssumption \"3\"", screen);
            Assert.Contains("TextBlock \"Show it in scientific notation\"", screen);
            Assert.Contains("TextBlock \"Optional term + k.\"", screen);
            Assert.Matches("ContentControl #Diagram\\s+ImageView #ControlRoot\\s+Image #ImageContent \"ms-appdata:///local/ImageCache/", screen);
            // Calculating b instead makes a a variable, computed from the given b and c.
            screen = Screen(output, 2);
            Assert.Contains("TextBlock #Plaintext \"b = 2\"", screen);
            // With b = 2 and c = 3, a is computed as 2 * 3 = 6.
            Assert.Contains("TextBox #InputBoxAssumption \"6\"", screen);
            // Setting a to 12 with c = 3 gives b = 12 / 3 = 4.
            Assert.Contains("TextBlock #Plaintext \"b = 4\"", Screen(output, 3));
            // The optional term comes in with a value of its own.
            screen = Screen(output, 4);
            Assert.Contains("TextBlock #Plaintext \"a = b*c + k\"", screen);
            Assert.Contains("TextBlock #Plaintext \"b = 3.66667\"", screen);
        }

        [Fact]
        public void PodStateChangesThatPod()
        {
            // Tapping the state button gives more digits, and the button then offers fewer digits.
            string screen = Screen(Run(server.Address, Query("1/3") + "tap StateButton\nscreen\n"), 1);
            Assert.Contains("TextBlock #Plaintext \"0.3333333333333333\"", screen);
            Assert.Contains("Button #StateButton \"Fewer digits\"", screen);
            // The other pods stay on the page while the Result pod changes.
            Assert.Contains("TextBlock #Plaintext \"1/3\"", screen);
        }

        [Fact]
        public void WeatherBannerStateChangesTheBanner()
        {
            // Requests is shared by every test using the fixture, so its count is taken first and
            // only the requests of this run are inspected.
            int before = server.Requests.Count;
            string output = Run(server.Address, Query("weather in Paris") + "screen\ntap StateButton 1\nscreen\n");
            Assert.Contains("TextBlock #WeatherTitle \"Weather in Paris (now)", Screen(output, 1));
            Assert.Contains("TextBlock #WeatherTitle \"Weather in Paris (tomorrow)", Screen(output, 2));
            // Exactly one request carries a pod state, so changing the banner's state sends one
            // podstate request in this run.
            Assert.Single(server.Requests.Skip(before), r => r.Contains("podstate="));
        }

        [Fact]
        public void SiteBannersAndNextStepsLinksOpenThroughTheLauncher()
        {
            // Each link is tapped in turn, and each tap should print its own launcher line.
            string output = Run(server.Address, Query("buy shoes at example.org") + "screen\n" +
                "tap SiteBannerLink 0\ntap SiteBannerLink 1\ntap SourceLink\ntap SidebarLink\n");
            string screen = Screen(output, 1);
            Assert.Contains("HyperlinkButton #SiteBannerLink \"Shop - Offers for shoes at example.org\"", screen);
            Assert.Contains("HyperlinkButton #SiteBannerLink \"example.org - Visit the site\"", screen);
            Assert.Contains("HyperlinkButton #SourceLink \"Word data\"", screen);
            Assert.Contains("HyperlinkButton #SidebarLink \"buy (Dictionary)\"", screen);
            // The spaces in the query string are sent as %20.
            Assert.Contains("[launcher] " + server.Address + "/shop?q=shoes%20at%20example.org", output);
            Assert.Contains("[launcher] http://example.org/", output);
            Assert.Contains("[launcher] " + server.Address + "/sources/WordData.html", output);
            Assert.Contains("[launcher] " + server.Address + "/input/?i=define%20buy", output);
        }

        [Fact]
        public void PodExtrasShowAndTheirLinksOpen()
        {
            // Three queries run in one app; dumps 1 to 3 belong to the unit, number and place
            // results in that order.
            string output = Run(server.Address, Query("5 ft") + "screen\n" + Query("2+2") + "screen\n" +
                Query("weather in Paris") + "screen\ntap SatelliteLink\ntap InfoLink\n");
            string units = Screen(output, 1);
            Assert.Contains("TextBlock #Unit \"feet\"", units);
            Assert.Contains("TextBlock #Unit \"meters\"", units);
            Assert.Contains("TextBlock #Plaintext \"1.524 meters\"", units);
            string number = Screen(output, 2);
            Assert.Contains("TextBlock #DefinitionWord \"even integer\"", number);
            Assert.Contains("TextBlock #Definition \"an integer that 2 divides\"", number);
            Assert.Contains("TextBlock #Note \"Properties of the value 4\"", number);
            string place = Screen(output, 3);
            Assert.Contains("HyperlinkButton #SatelliteLink \"Satellite image\"", place);
            Assert.Contains("HyperlinkButton #InfoLink \"weather etymology\"", place);
            // The coordinates are matched loosely, as optionally signed decimals, so the test does
            // not depend on exact values.
            Assert.Matches("\\[launcher\\] bingmaps:\\?cp=-?[0-9.]+~-?[0-9.]+&sty=a", output);
            Assert.Contains("[launcher] " + server.Address + "/input/?i=weather%20etymology", output);
        }

        [Fact]
        public void ImageMapAreaAndStateListChoiceRequery()
        {
            // Dumps 1 and 2 cover the image map on the first query, and dumps 3 and 4 cover the
            // state list before and after the choice on the second.
            string output = Run(server.Address, Query("hello world") + "screen\ntap ImageMapRect 1\nscreen\n" +
                Query("1/3") + "screen\nselect StateList 2\nscreen\n");
            Assert.Contains("Button #ImageMapRect \"world\"", Screen(output, 1));
            Assert.Contains("TextBlock #Plaintext \"world (word)\"", Screen(output, 2));
            Assert.Contains("TextBlock #Plaintext \"3.33333E-1\"", Screen(output, 3));
            Assert.Contains("ComboBox #StateList (selected 1 of 3)", Screen(output, 3));
            Assert.Contains("TextBlock #Plaintext \"3.333333333E-1\"", Screen(output, 4));
            Assert.Contains("ComboBox #StateList (selected 2 of 3)", Screen(output, 4));
        }

        [Fact]
        public void SubCategoryAndAttributeAssumptionsShowAndRequery()
        {
            // No dump comes before the two selections, so dump 1 already shows the chosen country
            // for Paris.
            string output = Run(server.Address, Query("weather in Paris") + "select AssumptionValues 2 1\nscreen\n" +
                Query("length of hello") + "screen\nselect AssumptionValues 2\nscreen\n");
            string place = Screen(output, 1);
            Assert.Contains("\"Assuming \\\"weather\\\" is a word.\"", place);
            Assert.Contains("\"Assuming \\\"Paris\\\" is a country.\"", place);
            Assert.Contains("TextBlock #WeatherTitle \"Weather in Paris (country) (now)", place);
            Assert.Contains("\"Assuming \\\"length\\\" is the number of letters.\"", Screen(output, 2));
            Assert.Contains("TextBlock #Plaintext \"5\"", Screen(output, 2));
            Assert.Contains("TextBlock #Plaintext \"hello | the number of consonants\"", Screen(output, 3));
            Assert.Contains("TextBlock #Plaintext \"3\"", Screen(output, 3));
        }

        [Fact]
        public void QueryInformationShowsTranslationLanguageTipsAndDelimiters()
        {
            // Four queries give four dumps: a translated input, an unsupported language, an
            // unknown word and unbalanced parentheses.
            string output = Run(server.Address, Query("café au lait") + "screen\n" + Query("привет") + "screen\n" +
                Query("xkcd bcdf") + "screen\n" + Query("(2+3") + "screen\n");
            Assert.Contains("TextBlock #TranslatedFrom \"French\"", Screen(output, 1));
            Assert.Contains("TextBlock #Plaintext \"cafe (word) au lait\"", Screen(output, 1));
            Assert.Contains("\"Input in Russian is not supported yet; please use English.\"", Screen(output, 2));
            // An unsupported language is shown as a tip, not as a failure to interpret.
            Assert.DoesNotContain("ServerCouldNotInterpret", Screen(output, 2));
            Assert.Contains("\"\\\"bcdf\\\" is not a known word: check its spelling, or use a word you know\"", Screen(output, 3));
            Assert.Contains("\"An attempt was made to fix mismatched parentheses, brackets, or braces.\"", Screen(output, 4));
            Assert.Contains("TextBlock #Plaintext \"5\"", Screen(output, 4));
        }

        [Fact]
        public async Task ErrorReasonsShowTheirMessages()
        {
            // Each input leads the server to a different error, and each dump is checked for that
            // error's own view.
            string output = Run(server.Address, Query("1/0") + "screen\n" + Query("9^999") + "screen\n" +
                Query("<b>hi</b>") + "screen\n" + Query("a\u0001b") + "screen\n");
            Assert.Contains("TextBlock #UnknownError", Screen(output, 1));
            Assert.Contains("TextBlock #ServerNotResponding", Screen(output, 2));
            Assert.Contains("TextBlock #BlockedInput", Screen(output, 3));
            Assert.Contains("TextBlock #CouldNotParseResult", Screen(output, 4));
            // A blocked address needs a server started with WELVILIA_BLOCKED set, so this case
            // runs on a separate server.
            Assert.Contains("TextBlock #BlockedIP", Screen(await RunWithServer(Query("2+2") + "screen\n", "--WELVILIA_BLOCKED=127.0.0.1"), 1));
        }

        [Fact]
        public async Task ServerErrorAnswerShowsItsMessage()
        {
            // A server expecting another app id answers with an error element.
            string screen = Screen(await RunWithServer(Query("2+2") + "screen\n", "--WELVILIA_APPID=another-appid", "--WELVILIA_SECRET=another-secret"), 1);
            Assert.Contains("TextBlock #ErrorWithMessage \"Invalid appid\"", screen);
            // With an error answer, no pod is shown at all.
            Assert.DoesNotContain("PodView", screen);
        }

        /// <summary>Runs the app against a second stand-in server started with these settings.</summary>
        private static async Task<string> RunWithServer(string actions, params string[] settings)
        {
            // Port 0 lets the system pick a free port; the real address is read from Urls after
            // the server has started.
            var other = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" }.Concat(settings).ToArray());
            await other.StartAsync();
            try
            {
                return Run(other.Urls.First(), actions);
            }
            finally
            {
                // The second server is disposed even when the app run throws.
                await other.DisposeAsync();
            }
        }
    }
}
