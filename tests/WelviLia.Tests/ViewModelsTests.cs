/*
 * Drives QueryResultViewModel the way the main page does, on a single-threaded Dispatcher, against
 * the fixture's server. Query sets up QueryBuilder.Instance on the first call and resets the
 * previous result on later calls. It also hooks QueryChanged so that a chosen assumption, state or
 * related query starts the next Query, and records every request state into changes. Until polls a
 * condition for the parts that arrive after PerformQuery returns, such as async pods, related
 * queries and images. Dispatcher.Run runs each test body on the dispatcher thread and fails the
 * test when posted work threw.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CyvaLor.Components;
using CyvaLor.Core;
using CyvaLor.ViewModels;
using CyvaLor.ViewModels.Assumptions;
using CyvaLor.WebCore;
using Windows.Storage;
using Xunit;

// The view models share QueryBuilder.Instance and the request and image queues, so tests run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelviLia.Tests
{
    /// <summary>
    /// QueryResultViewModel as MainPageViewModel drives it (a new instance per query, the old one
    /// reset, QueryChanged running the next query), against the stand-in server.
    /// </summary>
    public class ViewModelsTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        /// <summary>The result shown, as MainPageViewModel holds it.</summary>
        private QueryResultViewModel shown;

        /// <summary>The query started by the last QueryChanged.</summary>
        private Task requery;

        /// <summary>The QueryResultChanged states of the results shown.</summary>
        private readonly List<QueryResultViewModel.RequestStates> changes = new List<QueryResultViewModel.RequestStates>();

        public ViewModelsTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// xUnit makes a new class instance per test, so shown is null on a test's first query, and
        /// only that query sets the credentials and the secret.
        /// </summary>
        private Task Query(string input, string secret = ServerFixture.Secret)
        {
            if (shown == null)
            {
                QueryBuilder.Instance = new QueryBuilder { ApplicationID = ServerFixture.AppId, ApplicationSecret = secret, BaseUrl = server.Address + "/v2/query" };
            }
            else
            {
                // The old result is reset before it is replaced, as the main page does.
                shown.Reset();
            }
            shown = new QueryResultViewModel();
            // The handler calls Query again, so a requery resets this view model and replaces
            // shown; the returned task is kept in requery so the test can await it.
            shown.QueryChanged += (sender, e) => requery = Query(e.Value);
            // changes collects the states of every result shown in the test, not just the latest
            // one.
            shown.QueryResultChanged += (sender, e) => changes.Add(e.RequestState);
            return shown.PerformQuery(input);
        }

        private PodViewModel Pod(string id)
        {
            return shown.Pods.Single(p => p.ID == id);
        }

        /// <summary>
        /// Polls every 20 ms, at most 500 times (about 10 seconds), then asserts the condition once
        /// more so a timeout fails with a message.
        /// </summary>
        private static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
            {
                await Task.Delay(20);
            }
            Assert.True(condition(), "timed out");
        }

        [Fact]
        public Task QueryGivesPodsWithInputAndResult() => Dispatcher.Run(async () =>
        {
            await Query("(1 + 2) ^ 2 / 4");

            // A plain query goes through exactly two states, Requesting and then Cached.
            Assert.Equal(new[] { QueryResultViewModel.RequestStates.Requesting, QueryResultViewModel.RequestStates.Cached }, changes);
            Assert.False(shown.Error);
            Assert.Equal("(1 + 2) ^ 2 / 4", Pod("Input").SubPods[0].Plaintext);
            Assert.Equal("2.25", Pod("Result").SubPods[0].Plaintext);

            // The async pod and the recalculated one fill in afterwards.
            await Until(() => shown.Pods.Count == 4 && Pod("Properties").SubPods.Count == 1);
            Assert.Equal("not an integer, positive", Pod("Properties").SubPods[0].Plaintext);
            Assert.Equal("ScientificNotation", shown.Pods.Last().ID);
        });

        [Fact]
        public Task ChosenAssumptionRequeriesWithIt() => Dispatcher.Run(async () =>
        {
            await Query("hello world");
            var clash = Assert.IsType<ClashAssumptionViewModel>(shown.Assumptions.Single());
            var values = Assert.IsAssignableFrom<TemplatedAssumptionViewModel>(clash.Assumptions.Single());
            var city = values.Values.Single(v => v.Description.Contains("a city"));

            values.AssumptionCommand.Execute(city);
            // requery was set when Execute raised QueryChanged, so awaiting it waits for the new
            // result.
            await requery;

            Assert.Equal(new[] { city.Input }, QueryBuilder.Instance.Assumptions);
            // The assumption goes into the URL encoded by WebUtility.EncodeString.
            Assert.Contains("assumption=" + WebUtility.EncodeString(city.Input), QueryBuilder.Instance.Url.Query);
            Assert.Equal("hello (city) world", Pod("Input").SubPods[0].Plaintext);
        });

        [Fact]
        public Task PodStateRequeriesThatPod() => Dispatcher.Run(async () =>
        {
            await Query("2/3");
            PodViewModel result = Pod("Result");
            Assert.Equal("0.666667", result.SubPods[0].Plaintext);
            bool updated = false;
            // updated becomes true only when the event comes from the result being shown.
            shown.StateUpdated += sender => updated = sender == shown;

            result.States.StateCommand.Execute(result.States.States.Single(s => s.Value == "Result__More digits"));
            await Until(() => !result.IsRequesting && updated);

            // The pod view model is updated in place, not replaced.
            Assert.Same(result, Pod("Result"));
            Assert.Equal("0.6666666666666666", result.SubPods[0].Plaintext);
            Assert.Equal("Result__Fewer digits", result.States.States.Single().Value);
        });

        [Fact]
        public Task RelatedQueriesArriveInNextSteps() => Dispatcher.Run(async () =>
        {
            await Query("6*7");
            // Related queries arrive after PerformQuery returns, so the test waits for them.
            await Until(() => shown.NextSteps.RelatedQueries != null);

            RelatedQueriesViewModel related = shown.NextSteps.RelatedQueries;
            Assert.Equal(new[] { "42 in binary", "42 squared" }, related.RelatedQueries.Select(q => q.Input));
            // The command takes the query text and raises QueryChanged with it.
            related.RelatedQueryCommand.Execute("42 squared");
            await requery;
            Assert.Equal("42 squared", shown.Input);
            Assert.StartsWith("42", Pod("Input").SubPods[0].Plaintext);
        });

        [Fact]
        public Task PodImageEndsInTheImageCache() => Dispatcher.Run(async () =>
        {
            await Query("1+1");
            ImageViewModel image = Pod("Result").SubPods[0].Images.Single();
            // The wait also ends on a failed download, so a failure shows up in the asserts below
            // rather than as a timeout.
            await Until(() => image.HasCompletedLoadingContent() || image.DownloadFailed);

            Assert.StartsWith("ms-appdata:///local/ImageCache/", image.LocalSource);
            // The file name is the last segment of the ms-appdata URI, looked for in the local
            // folder's ImageCache.
            string file = Path.Combine(ApplicationData.Current.LocalFolder.Path, "ImageCache", image.LocalSource.Substring(image.LocalSource.LastIndexOf('/') + 1));
            Assert.True(File.Exists(file));
        });

        [Fact]
        public Task SavedResultReadsBackUntilItExpires() => Dispatcher.Run(async () =>
        {
            await Query("hellllo weather in paris");
            // Saving waits until recalculation is done, which empties RecalculateURL.
            await Until(() => string.IsNullOrEmpty(shown.RecalculateURL));
            await SerializeReaderWriter.Write(shown, "ViewModelsTests.xml");
            var saved = await SerializeReaderWriter.Read<QueryResultViewModel>("ViewModelsTests.xml", false);

            Assert.Equal(shown.Pods.Select(p => p.ID), saved.Pods.Select(p => p.ID));
            Assert.Equal(new[] { typeof(ClashAssumptionViewModel), typeof(SubCategoryAssumptionViewModel) }, saved.Assumptions.Select(a => a.GetType()));
            Assert.IsType<WeatherBannerViewModel>(saved.Banners.Single());
            Assert.Equal(QueryResultViewModel.RequestExpirationStatus.Valid, saved.GetExpirationStatus());
            // A query time one minute past the maximum age turns the saved result Expired.
            saved.QueryTime = DateTime.Now.AddMinutes(-SettingsConstants.MaxQueryAgeInMinutes - 1);
            Assert.Equal(QueryResultViewModel.RequestExpirationStatus.Expired, saved.GetExpirationStatus());
        });

        [Fact]
        public Task ServiceErrorGivesTheErrorState() => Dispatcher.Run(async () =>
        {
            await Query("2+2", "not-the-secret");

            Assert.True(shown.Error);
            Assert.Equal(QueryResult.ErrorReasons.ErrorWithMessage, shown.ErrorCode);
            Assert.Equal("Invalid signature", shown.ErrorMessage);
            Assert.Empty(shown.Pods);
            // Even an error answer ends in the Cached state.
            Assert.Equal(QueryResultViewModel.RequestStates.Cached, shown.RequestState);
        });

        [Fact]
        public Task UnreachableServerGivesServerNotFound() => Dispatcher.Run(async () =>
        {
            // The view model is made directly, without Query, so no handlers are hooked and no
            // credentials are set; ClosedAddress gives an address where the request cannot
            // connect.
            QueryBuilder.Instance = new QueryBuilder { BaseUrl = AppStartTests.ClosedAddress() + "/v2/query" };
            shown = new QueryResultViewModel();
            await shown.PerformQuery("3+3");

            Assert.True(shown.Error);
            Assert.Equal(QueryResult.ErrorReasons.ServerNotFound, shown.ErrorCode);
            // On failure the input is still kept.
            Assert.Equal("3+3", shown.Input);
        });

        /// <summary>
        /// One thread that runs the posted work in turn, as the app's dispatcher does, so the view
        /// models' continuations never run side by side.
        /// </summary>
        private sealed class Dispatcher : SynchronizationContext
        {
            /// <summary>
            /// One dispatcher thread serves every test for the life of the process; it is a
            /// background thread, so it does not keep the process alive.
            /// </summary>
            private static readonly Dispatcher UI = new Dispatcher();
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            /// <summary>
            /// The last exception thrown by posted work; Run reads it and clears it.
            /// </summary>
            private Exception unhandled;

            private Dispatcher()
            {
                var thread = new Thread(() =>
                {
                    CultureInfo.CurrentCulture = new CultureInfo("en-US");
                    // Setting this context on its own thread makes the awaits in the test bodies
                    // resume here.
                    SetSynchronizationContext(this);
                    foreach (Action work in queue.GetConsumingEnumerable())
                    {
                        // An exception is stored instead of ending the loop, so later work still
                        // runs.
                        try { work(); }
                        catch (Exception e) { unhandled = e; }
                    }
                });
                thread.IsBackground = true;
                thread.Start();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                queue.Add(() => d(state));
            }

            public static async Task Run(Func<Task> body)
            {
                var done = new TaskCompletionSource();
                // The async callback cannot throw to its caller, so its outcome, result or
                // exception, is passed to done.
                UI.Post(async _ =>
                {
                    try { await body(); done.SetResult(); }
                    catch (Exception e) { done.SetException(e); }
                }, null);
                // WaitAsync throws a TimeoutException if the body takes more than 30 seconds.
                await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
                // Exchange takes the exception and clears it in one step, so the next test starts
                // with none.
                Exception e2 = Interlocked.Exchange(ref UI.unhandled, null);
                Assert.Null(e2);
            }
        }
    }
}
