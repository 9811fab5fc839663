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
            string screen = Screen(Run(server.Address, Query("2+2") + "screen\n"), 1);
            Assert.Contains("TextBlock #PodTitle \"Result\"", screen);
            Assert.Contains("TextBlock #Plaintext \"4\"", screen);
            Assert.Contains("Button #StateButton \"More digits\"", screen);
            Assert.Contains("Image #ImageContent \"ms-appdata:///local/ImageCache/", screen);
            Assert.Contains("NextStepsView", screen);
            Assert.Contains("Button #RelatedQuery \"4 in binary\"", screen);
            Assert.Contains("Button #RelatedQuery \"4 squared\"", screen);
        }

        [Fact]
        public void InfoButtonShowsTheQueryInformationInItsPopup()
        {
            string screen = Screen(Run(server.Address, Query("hellllo world") + "tap InfoButton\nscreen\n"), 1);
            int popup = screen.IndexOf("Popup #InfoPopup"), page = screen.IndexOf("ContentControl #CurrentContentControl");
            Assert.Contains("TextBlock \"Interpreting \\\"hellllo\\\" as \\\"hello\\\"\"", screen.Substring(popup, page - popup));
        }

        [Fact]
        public void AnotherAssumptionValueShowsTheNewInterpretation()
        {
            string output = Run(server.Address, Query("paris") + "screen\nselect AssumptionValues 2\nscreen\n");
            Assert.Contains("\"Assuming \\\"paris\\\" is a word.\"", Screen(output, 1));
            string screen = Screen(output, 2);
            Assert.Contains("\"Assuming \\\"paris\\\" is a city.\"", screen);
            Assert.Contains("TextBlock #Plaintext \"paris (city)\"", screen);
        }

        [Fact]
        public void FormulaAssumptionsShowEachPartAndAskAgainOnAChoiceOrAnEditedVariable()
        {
            string output = Run(server.Address, Query("a = b*c; d = a + 1; b = 2; c = 3") + "screen\nselect AssumptionValues 1\nscreen\n"
                + "type InputBoxAssumption 12\nkey InputBoxAssumption Enter\nscreen\n");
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
            Assert.Contains("TextBox #InputBoxAssumption \"6\"", screen);
            Assert.Contains("TextBlock #Plaintext \"b = 4\"", Screen(output, 3));
        }

        [Fact]
        public void PodStateChangesThatPod()
        {
            string screen = Screen(Run(server.Address, Query("1/3") + "tap StateButton\nscreen\n"), 1);
            Assert.Contains("TextBlock #Plaintext \"0.3333333333333333\"", screen);
            Assert.Contains("Button #StateButton \"Fewer digits\"", screen);
            Assert.Contains("TextBlock #Plaintext \"1/3\"", screen);
        }

        [Fact]
        public void WeatherBannerStateChangesTheBanner()
        {
            string output = Run(server.Address, Query("weather in Paris") + "screen\ntap StateButton 1\nscreen\n");
            Assert.Contains("TextBlock #WeatherTitle \"Weather in Paris (now)", Screen(output, 1));
            Assert.Contains("TextBlock #WeatherTitle \"Weather in Paris (tomorrow)", Screen(output, 2));
        }

        [Fact]
        public async Task ServerErrorAnswerShowsItsMessage()
        {
            // A server expecting another app id answers with an error element.
            var other = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--WELVILIA_APPID=another-appid", "--WELVILIA_SECRET=another-secret" });
            await other.StartAsync();
            try
            {
                string screen = Screen(Run(other.Urls.First(), Query("2+2") + "screen\n"), 1);
                Assert.Contains("TextBlock #ErrorWithMessage \"Invalid appid\"", screen);
                Assert.DoesNotContain("PodView", screen);
            }
            finally
            {
                await other.DisposeAsync();
            }
        }
    }
}
