/*
 * Runs the query layer directly against the fixture's server. Builder installs a fresh
 * QueryBuilder as the shared QueryBuilder.Instance, pointed at the server's /v2/query with the
 * test credentials, and each test passes its Url to a requester. Follow-up requests reuse the same
 * builder: AddAssumption or AddPodState change it, and Url or BuildQueryForPod then give the next
 * request. Recalculated asks for the recalculated form of a result, which
 * RecalculatedPodsAreAppended shows adds a pod and empties RecalculateURL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CyvaLor.Components;
using CyvaLor.Components.Assumptions;
using CyvaLor.Components.Extras;
using CyvaLor.Components.Pods;
using CyvaLor.Components.Pods.Banners;
using CyvaLor.WebCore;
using Xunit;

namespace WelviLia.Tests
{
    /// <summary>The query layer (QueryBuilder, requesters, adapters) against the stand-in server.</summary>
    public class QueryTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture server;

        public QueryTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Replaces QueryBuilder.Instance on every call, so whichever builder a test made last is
        /// the shared one; the secret can be overridden to make the server reject the signature.
        /// </summary>
        private QueryBuilder Builder(string input, string secret = ServerFixture.Secret)
        {
            QueryBuilder.Instance = new QueryBuilder { ApplicationID = ServerFixture.AppId, ApplicationSecret = secret, BaseUrl = server.Address + "/v2/query", Input = input };
            return QueryBuilder.Instance;
        }

        /// <summary>
        /// Passing true to performQuery gives the full result: the test below sees the
        /// ScientificNotation pod at the end and an empty RecalculateURL.
        /// </summary>
        private static Task<QueryResult> Recalculated(Uri url)
        {
            return new QueryResultRequester(url).performQuery(true);
        }

        private static string Text(QueryResult result, string podId)
        {
            // First throws if no pod has this ID, and SubPods[0] throws on a pod without subpods,
            // so a missing pod fails the test at this point.
            return result.Pods.First(p => p.ID == podId).SubPods[0].Plaintext;
        }

        [Fact]
        public async Task ArithmeticQueryGivesInputAndResultPods()
        {
            QueryResult result = await new QueryResultRequester(Builder("(1 + 2) ^ 2 / 4").Url).performQuery();

            Assert.True(result.Success);
            Assert.Equal("(1 + 2) ^ 2 / 4", Text(result, "Input"));
            Assert.Equal("2.25", Text(result, "Result"));
        }

        [Fact]
        public async Task WrongSecretGivesTheServiceErrorMessage()
        {
            // A bad signature does not throw: the server answers with an error, and the result
            // carries it as ErrorWithMessage.
            QueryResult result = await new QueryResultRequester(Builder("2+2", "not-the-secret").Url).performQuery();

            Assert.True(result.Error);
            Assert.Equal(QueryResult.ErrorReasons.ErrorWithMessage, result.ErrorCode);
            Assert.Equal("Invalid signature", result.ErrorMessage);
        }

        [Fact]
        public async Task RecalculatedPodsAreAppended()
        {
            QueryResult result = await Recalculated(Builder("7*6").Url);

            // Order matters here: the recalculated pod comes after the three from the first
            // answer.
            Assert.Equal(new[] { "Input", "Result", "Properties", "ScientificNotation" }, result.Pods.Select(p => p.ID));
            Assert.Equal(4, result.NumPods);
            // After recalculation the URL is an empty string, not null.
            Assert.Equal("", result.RecalculateURL);
        }

        [Fact]
        public async Task ChosenAssumptionValueChangesTheInterpretation()
        {
            QueryBuilder builder = Builder("hello world");
            QueryResult first = await Recalculated(builder.Url);
            var clash = Assert.IsType<ClashAssumption>(first.Assumptions.Single());
            Assert.Equal("Assuming \"hello\" is a word. Use as ", clash.PreTemplate);

            // The builder is kept, so the second Url carries the chosen value's Input as an
            // assumption.
            builder.AddAssumption(clash.Values.First(v => v.Description == "a city").Input);
            QueryResult second = await Recalculated(builder.Url);

            Assert.Equal("hello (city) world", Text(second, "Input"));
        }

        [Fact]
        public async Task PodStateRecomputesThatPod()
        {
            QueryBuilder builder = Builder("1/3");
            QueryResult first = await Recalculated(builder.Url);
            Assert.Equal("0.333333", Text(first, "Result"));

            // The state is recorded against the pod ID, and BuildQueryForPod gives a request for
            // that one pod, which PodResultRequester reads back by the same ID.
            builder.AddPodState("Result", first.Pods.First(p => p.ID == "Result").States.Single());
            Pod pod = await new PodResultRequester(builder.BuildQueryForPod("Result"), "Result").performQuery();

            Assert.Equal("0.3333333333333333", pod.SubPods[0].Plaintext);
        }

        [Fact]
        public async Task AsyncPodIsFetchedFromItsUrl()
        {
            QueryResult result = await Recalculated(Builder("-8").Url);
            Pod stub = result.Pods.First(p => p.ID == "Properties");

            // The stub pod in the first answer holds only an AsyncUrl; performPodAsync fetches its
            // content from there.
            Pod pod = await new PodResultRequester(new Uri(stub.AsyncUrl), stub.ID).performPodAsync();

            Assert.False(pod.Error);
            Assert.Equal("even integer, negative", pod.SubPods[0].Plaintext);
        }

        [Fact]
        public async Task RelatedQueriesLeaveOutMathWorldAndHandwriting()
        {
            QueryResult result = await Recalculated(Builder("2+3").Url);

            // The related-queries list is a separate request, taken from the result's RelatedURL.
            List<RelatedQuery> related = await new RelatedQueryRequester { Url = new Uri(result.RelatedURL) }.performQuery();

            Assert.Equal(new[] { "5 in binary", "5 squared" }, related.Select(q => q.Input));
        }

        [Fact]
        public async Task WeatherBannerStateIsAskedForByTheBannerId()
        {
            QueryBuilder builder = Builder("weather in Paris");
            QueryResult result = await Recalculated(builder.Url);
            var banner = Assert.IsType<WeatherBanner>(result.Banners.Single());

            // States[1] is the banner's second state; the state is recorded against the banner ID,
            // just as a pod state is recorded against a pod ID.
            builder.AddPodState(banner.ID, banner.States[1]);
            Banner chosen = await new BannerRequester(builder.BuildQueryForPod(banner.ID), "weather").performQuery();

            Assert.StartsWith("Weather in Paris (tomorrow)", Assert.IsType<WeatherBanner>(chosen).Title);
        }

        [Fact]
        public async Task UnparsableInputGivesADidYouMean()
        {
            QueryResult result = await Recalculated(Builder("2+*3").Url);

            Assert.False(result.Success);
            Assert.Empty(result.Pods);
            // Unparsable input gives no pods, and exactly one suggestion.
            Assert.Equal("2+3", result.DidYouMeans.Single().Text);
        }
    }
}
