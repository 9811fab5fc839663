/*
 * Runs the built app in a child dotnet process against the fixture's server and checks the screens
 * it prints. RunIn sets the environment (server address, app id and secret, an HTTP proxy aimed at
 * the same server, and the data folder), writes the action script to standard input, waits for the
 * exit and returns standard output. Run wraps RunIn with a fresh data folder that is deleted
 * afterwards. Screen cuts one [screen] block out of that output for the Assert helpers. The
 * helpers are internal and static, and the other test classes import them with using static to
 * drive the app the same way.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace WelviLia.Tests
{
    /// <summary>
    /// The app as the phone starts it: the built WelviLia.dll through Application.Start, with the
    /// environment start.sh gives it and the user's actions on standard input, against the
    /// stand-in server; the assertions read the printed screen.
    /// </summary>
    [Collection("App")]
    public class AppStartTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public AppStartTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>The app's own output folder (its package), beside this test's configuration.</summary>
        private static string AppPath
        {
            get
            {
                // The test assembly sits in bin/<configuration>/<framework>, so a test built in
                // bin/Debug/X gives configuration Debug and framework X, and the app is looked up
                // in the same pair of folders under 001_WelviLia.
                var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(AppStartTests).Assembly.Location));
                string framework = dir.Name, configuration = dir.Parent.Name;
                // Walks up from the test's output folder to the first folder holding WelviLia.sln,
                // which is taken as the repository root.
                while (!File.Exists(Path.Combine(dir.FullName, "WelviLia.sln")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "001_WelviLia", "bin", configuration, framework, "WelviLia.dll");
            }
        }

        /// <summary>Runs the app on its own data folder and gives what it printed.</summary>
        internal static string Run(string serverAddress, string actions, params string[] args)
        {
            string data = NewDataFolder();
            try
            {
                // The finally block removes the folder even when an assertion inside RunIn fails.
                return RunIn(data, serverAddress, actions, args);
            }
            finally
            {
                DeleteDataFolder(data);
            }
        }

        internal static string NewDataFolder()
        {
            // Only builds a unique path and creates nothing, which is why DeleteDataFolder first
            // checks that the folder exists.
            return Path.Combine(Path.GetTempPath(), "welvilia-test-" + Guid.NewGuid().ToString("N"));
        }

        internal static void DeleteDataFolder(string data)
        {
            if (Directory.Exists(data))
                Directory.Delete(data, true);
        }

        /// <summary>The actions that type a query into the query bar and send it.</summary>
        internal static string Query(string input)
        {
            // Actions are lines of the form verb, target and text; the query is typed first and
            // then sent with the Enter key.
            return "type QueryBox " + input + "\nkey QueryBox Enter\n";
        }

        /// <summary>The address of a loopback port nobody listens on.</summary>
        internal static string ClosedAddress()
        {
            // Port 0 lets the system pick a free port; once the listener stops, nothing accepts
            // connections there, so requests to it are refused.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            string closed = "http://127.0.0.1:" + ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return closed;
        }

        /// <summary>Runs the app on the given data folder, which is kept for the next start.</summary>
        internal static string RunIn(string data, string serverAddress, string actions, params string[] args)
        {
            // Runs with no extra environment variables.
            return RunIn(data, (IDictionary<string, string>)null, serverAddress, actions, args);
        }

        /// <summary>The same, with more environment variables for the phone.</summary>
        internal static string RunIn(string data, IDictionary<string, string> environment, string serverAddress, string actions, params string[] args)
        {
            // All three standard streams are redirected: the actions go in, and the printed
            // screens and the errors come back.
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = Path.GetTempPath()
            };
            start.ArgumentList.Add(AppPath);
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            // The query endpoint is the fixture's address plus /v2/query, so an address A becomes
            // A/v2/query.
            start.Environment["WELVILIA_SERVER"] = serverAddress + "/v2/query";
            start.Environment["WELVILIA_APPID"] = ServerFixture.AppId;
            start.Environment["WELVILIA_SECRET"] = ServerFixture.Secret;
            // Both spellings are set so any HTTP request to another host, such as the feedback
            // post, also reaches the fixture through the proxy.
            start.Environment["HTTP_PROXY"] = start.Environment["http_proxy"] = serverAddress;
            start.Environment["WINRT_APPDATA"] = data;
            // The extra variables are applied last, so they override the defaults above.
            foreach (var variable in environment ?? new Dictionary<string, string>())
                start.Environment[variable.Key] = variable.Value;
            using (Process app = Process.Start(start))
            {
                // Both output streams are read before the actions are written, so a full pipe
                // cannot block the app while the test waits on it.
                var output = app.StandardOutput.ReadToEndAsync();
                var errors = app.StandardError.ReadToEndAsync();
                app.StandardInput.Write(actions);
                // Closing standard input ends the action script; the app then has 90000 ms, that
                // is 90 seconds, to exit.
                app.StandardInput.Close();
                if (!app.WaitForExit(90000))
                {
                    // Kill(true) ends the whole process tree; once it is gone the output stream
                    // closes, so output.Result can complete for the failure message.
                    app.Kill(true);
                    Assert.Fail("the app did not end: " + output.Result);
                }
                // A run passes only with exit code 0 and no "Unhandled exception" on standard
                // error; the message carries the exit code and the error text.
                Assert.True(app.ExitCode == 0 && !errors.Result.Contains("Unhandled exception"), "exit code " + app.ExitCode + ": " + errors.Result);
                return output.Result;
            }
        }

        /// <summary>The text between the n-th [screen] and its [/screen].</summary>
        internal static string Screen(string output, int n)
        {
            // Each search starts one character past the previous match, so n = 2 finds the second
            // marker; n = 0 leaves at at -1 and fails the assertion.
            int at = -1;
            for (int i = 0; i < n; i++)
                at = output.IndexOf("[screen]", at + 1, StringComparison.Ordinal);
            Assert.True(at >= 0, "no screen " + n + " in: " + output);
            // The returned text starts with "[screen]" and stops just before "[/screen]".
            return output.Substring(at, output.IndexOf("[/screen]", at, StringComparison.Ordinal) - at);
        }

        private static void AssertHome(string screen)
        {
            Assert.Contains("QueryBar #QueryBar", screen);
            Assert.Contains("HomePageView", screen);
            Assert.Contains("PivotItem \"examples\"", screen);
            Assert.Contains("[0] Button \"Mathematics\"", screen);
        }

        internal static void AssertResult(string screen, string input, string result)
        {
            Assert.Contains("QueryResultView", screen);
            Assert.Contains("TextBlock #Plaintext \"" + input + "\"", screen);
            Assert.Contains("TextBlock #Plaintext \"" + result + "\"", screen);
        }

        private static void AssertResultOf2Plus2(string screen)
        {
            Assert.DoesNotContain("HomePageView", screen);
            AssertResult(screen, "2+2", "4");
            Assert.Contains("TextBlock #PodTitle \"Input\"", screen);
            Assert.Contains("TextBlock #PodTitle \"Result\"", screen);
        }

        [Fact]
        public void StartShowsTheQueryBarAndTheHomePage()
        {
            // The "screen" action prints the current screen, here the first one after the start.
            AssertHome(Screen(Run(server.Address, "screen\n"), 1));
        }

        [Fact]
        public void TypedQueryShowsItsResultAndBackReturnsHome()
        {
            // Screen 1 is taken after the query and screen 2 after back.
            string output = Run(server.Address, Query("2+2") + "screen\nback\nscreen\n");
            AssertResultOf2Plus2(Screen(output, 1));
            AssertHome(Screen(output, 2));

            // A phone language without a region sends no country.
            string data = NewDataFolder();
            // LC_ALL is set along with LANG because, under POSIX locale rules, it takes precedence
            // over LANG.
            var neutral = new Dictionary<string, string> { { "LANG", "fr" }, { "LC_ALL", "fr" } };
            AssertResultOf2Plus2(Screen(RunIn(data, neutral, server.Address, Query("2+2") + "screen\n"), 1));
            DeleteDataFolder(data);
        }

        [Fact]
        public void LinkRunsItsQueryAtStart()
        {
            // The link is a command-line argument whose i parameter 2%2B2 decodes to the query
            // 2+2.
            AssertResultOf2Plus2(Screen(Run(server.Address, "screen\n", "welvilia:///?i=2%2B2"), 1));
        }

        [Fact]
        public void QueryWithoutServerEndsInServerNotFound()
        {
            // The closed address serves as both server and proxy, so the query's connection is
            // refused.
            string screen = Screen(Run(ClosedAddress(), Query("2+2") + "screen\n"), 1);
            Assert.Contains("TextBlock #ServerNotFound", screen);
            Assert.DoesNotContain("HomePageView", screen);
        }

        [Fact]
        public void EmptyQueryBoxSendsNothing()
        {
            // Enter on an empty query box leaves the home page in place.
            AssertHome(Screen(Run(server.Address, "key QueryBox Enter\nscreen\n"), 1));
        }
    }
}
