using System;
using System.Collections.Generic;
using Windows.UI.Xaml.Media.Imaging;
using System.Net.Http;
using System.Net.Http.Headers;
using WINRT = Windows.Web.Http;
using Windows.Storage;
using System.Threading;
using System.Threading.Tasks;

namespace CyvaLor.WebCore
{
    public static class WebRequester
    {
        public static HttpClient HttpClient { get; set; }
        public static Dictionary<string, CancellationTokenSource> CancellationTokens { get; set; }

        /// <summary>
        /// Key reserved for the default source; cancelRequests() with no argument always puts it
        /// back.
        /// </summary>
        public const string DefaultCancelTokenName = "__DEFAULT__";

        public static CancellationToken DefaultCancellationToken
        {
            // Throws KeyNotFoundException if the default entry has been removed by
            // cancelRequests(DefaultCancelTokenName) while RemoveThreadWhenCanceled is true.
            get { return CancellationTokens[DefaultCancelTokenName].Token; }
        }

        public static bool RemoveThreadWhenCanceled { get; set; }

        /// <summary>
        /// Static Constructor for the WebRequester class.
        /// </summary>
        static WebRequester()
        {
            HttpClient = new HttpClient();
            // One minute covers every request made through the shared client, on top of any token
            // cancellation.
            HttpClient.Timeout = new TimeSpan(0, 1, 0); // Timeout of 1 minute.
            CancellationTokens = new Dictionary<string, CancellationTokenSource>();
            CancellationTokens[DefaultCancelTokenName] = new CancellationTokenSource();
            // When true, a named source is disposed and dropped once cancelled, so the next
            // request under that name gets a fresh, uncancelled source.
            RemoveThreadWhenCanceled = true;
        }

        /// <summary>
        /// Performs a query against the given uri in the given named thread.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="threadName"></param>
        /// <returns></returns>
        public static Task<HttpResponseMessage> makeRequestAsync(Uri uri, string threadName = DefaultCancelTokenName)
        {
            // Unknown names are registered on first use, so any string works as a thread name.
            if (!CancellationTokens.ContainsKey(threadName))
                addThread(threadName);

            CancellationToken token = CancellationTokens[threadName].Token;
            return makeRequestAsync(uri, token);
        }

        /// <summary>
        /// Method used to create the actual HTTPRequest to the server with the given Uri and CancellationToken.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static Task<HttpResponseMessage> makeRequestAsync(Uri uri, CancellationToken token)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, uri);
                request.Headers.Add("Accept", "text/xml, application/xml");
                request.Headers.Add("UserAgent", "WelviLia/Windows Platform/Metro Store/Microsoft");
                request.Headers.CacheControl = new CacheControlHeaderValue() { NoCache = true };

                // A token that is already cancelled gives a null task, not a cancelled one;
                // awaiting it throws NullReferenceException, so callers must handle that.
                if (token.IsCancellationRequested)
                    return null;
                
                // ResponseContentRead buffers the whole body before the task completes, so the
                // stream read later does not touch the network.
                return HttpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, token);                
            }
            catch (Exception) { return null; }
        }

        /// <summary>
        /// Method to cancel all queries currently executing in the given thread.
        /// </summary>
        /// <param name="threadName"></param>
        /// <returns></returns>
        public static bool cancelRequests(string threadName)
        {
            CancellationTokenSource source;
            // TryGetValue leaves source null for an unknown name, which gives false.
            CancellationTokens.TryGetValue(threadName, out source);

            if (source == null)
                return false;

            source.Cancel();
            if (RemoveThreadWhenCanceled)
            {
                // Disposing here means tokens already handed out come from a disposed source.
                source.Dispose();
                CancellationTokens.Remove(threadName);
            }
            return true;
        }

        /// <summary>
        /// Method to cancel all queries currently executing in all threads.
        /// </summary>
        public static void cancelRequests()
        {
            // Stops requests on the shared client even when they were started with tokens not in
            // the dictionary.
            HttpClient.CancelPendingRequests();
            foreach ( CancellationTokenSource source in CancellationTokens.Values )
            {
                source.Cancel();                
                source.Dispose();
            }
            
            CancellationTokens.Clear();
            // The default source is recreated so DefaultCancellationToken stays valid afterwards.
            CancellationTokens[DefaultCancelTokenName] = new CancellationTokenSource();
        }

        /// <summary>
        /// Method to add a new thread of the given name to the Cancellation Token Dictionary
        /// for this class.
        /// </summary>
        /// <param name="threadName"></param>
        /// <returns></returns>
        public static bool addThread(string threadName)
        {
            if (CancellationTokens.ContainsKey(threadName))
                return false;

            CancellationTokens[threadName] = new CancellationTokenSource();
            return true;
        }

        /// <summary>
        /// Method to remove an existing thread of the given name from the Cancellation Token Dictionary
        /// for this class. Cancels all requests in this thread and removes it from the dictionary.
        /// </summary>
        /// <param name="threadName"></param>
        /// <returns></returns>
        public static bool removeThread(string threadName)
        {
            if (!CancellationTokens.ContainsKey(threadName))
                return false;

            cancelRequests(threadName);
            // With RemoveThreadWhenCanceled true, cancelRequests has already removed the entry and
            // this Remove does nothing; with it false, the source is cancelled and dropped without
            // being disposed.
            CancellationTokens.Remove(threadName);
            return true;
        }
    }
}
