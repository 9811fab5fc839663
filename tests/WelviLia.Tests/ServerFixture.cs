using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace WelviLia.Tests
{
    /// <summary>
    /// The stand-in web service, in-process on a free loopback port, checking the credentials the
    /// tests sign with. QueryBuilder reads the country from CurrentCulture, so a culture with a
    /// region is set.
    /// </summary>
    public sealed class ServerFixture : IAsyncLifetime
    {
        public const string AppId = "test-appid";
        public const string Secret = "test-secret";

        private WebApplication app;

        public string Address { get; private set; }

        /// <summary>Every request received: method, path and query string.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public async Task InitializeAsync()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
            app = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--WELVILIA_APPID=" + AppId, "--WELVILIA_SECRET=" + Secret });
            app.Use((context, next) =>
            {
                Requests.Enqueue(context.Request.Method + " " + context.Request.Path + context.Request.QueryString);
                return next(context);
            });
            await app.StartAsync();
            Address = app.Urls.First();
        }

        public async Task DisposeAsync()
        {
            await app.DisposeAsync();
        }
    }
}
