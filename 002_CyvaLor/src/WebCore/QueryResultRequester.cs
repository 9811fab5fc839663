using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net;
using System.IO;

using CyvaLor.Components;
using CyvaLor.Core;
using CyvaLor.Deserialization;
using System.Xml.Serialization;
using System.Net.Http;
using System.Threading;

namespace CyvaLor.WebCore {
    /// <summary>
    /// Handles requesting queries from WelviLia as well as the processing
    /// of XML results.
    /// </summary>
    public class QueryResultRequester : UrlRequester<QueryResult> {

        /// <summary>
        /// When true, performQuery keeps following RecalculateURL and merges each follow-up result.
        /// </summary>
        public bool Recalculate { get; set; }

        public QueryResultRequester(Uri url) {
            this.Url = url;
            this.Recalculate = false;
        }

        /// <summary>
        /// This constructor leaves Url unset and Recalculate at its default of false.
        /// </summary>
        public QueryResultRequester(CancellationToken token) {
            this.CancellationToken = token;
        }

        /// <summary>
        /// Chaining sets Url and Recalculate before the token is stored.
        /// </summary>
        public QueryResultRequester(Uri url, CancellationToken token) : this(url) {
            this.CancellationToken = token;
        }

        /// <summary>
        /// Maps the ping status to a reason. 503 gives ServerNotFound, 408 or 404 gives
        /// ServerNotResponding, any other non-success gives UnknownError, and success gives None.
        /// </summary>
        public async Task<QueryResult.ErrorReasons> performQueryPing() {
            SystemLog.Instance.Write("Pinging WelviLia");
            using (HttpResponseMessage response = await WebRequester.makeRequestAsync(new Uri("http://www.welvilia.com/api/v2/ping.jsp"), this.CancellationToken)) {
                response?.RequestMessage.Dispose();
                SystemLog.Instance.Write("Finished ping on WelviLia");
                if (response == null || response.StatusCode == System.Net.HttpStatusCode.ServiceUnavailable) {
                    return QueryResult.ErrorReasons.ServerNotFound;
                } else if (response.StatusCode == System.Net.HttpStatusCode.RequestTimeout || response.StatusCode == System.Net.HttpStatusCode.NotFound) {
                    return QueryResult.ErrorReasons.ServerNotResponding;
                } else if (!response.IsSuccessStatusCode) {
                    return QueryResult.ErrorReasons.UnknownError;
                }
                return QueryResult.ErrorReasons.None;
            }
            
        }

        /// <summary>
        /// Executes the query made to WelviLia and calls back when it is done.
        /// </summary>
        public async override Task<QueryResult> performQuery() {
            QueryResult result = new QueryResult();
            // Every early return below hands back this object with Error still true. Only the
            // adapter output at the deserialize step replaces it.
            result.Error = true; // Assume an error until it is proven otherwise

            try {
                // Make the request
                SystemLog.Instance.Write("Starting request for " + this.Url.AbsoluteUri, "QueryResultRequester::performQuery");
                using (HttpResponseMessage response = await WebRequester.makeRequestAsync(this.Url, this.CancellationToken)) { // <- Partial URL will get put into a new full URL
                    response?.RequestMessage.Dispose();
                    SystemLog.Instance.Write("HttpResponseMessage internal url " + response?.RequestMessage.RequestUri.AbsoluteUri, "QueryResultRequester::performQuery");
                    SystemLog.Instance.Write("Finished request for " + this.Url.AbsoluteUri, "QueryResultRequester::performQuery");
                    // 503 is treated as the server being unreachable. Unlike the ping, 404 falls
                    // through to UnknownError here.
                    if (response == null || response.StatusCode == HttpStatusCode.ServiceUnavailable) {
                        result.ErrorCode = QueryResult.ErrorReasons.ServerNotFound;
                        SystemLog.Instance.Write("server not found error", "QueryResultRequester::performQuery");
                        return result;
                    } else if (response.StatusCode == HttpStatusCode.RequestTimeout) {
                        // Why did we time out?  Was it the application or WelviLia?
                        result.ErrorCode = QueryResult.ErrorReasons.ServerNotResponding;
                        return result;
                    } else if (!response.IsSuccessStatusCode) {
                        result.ErrorCode = QueryResult.ErrorReasons.UnknownError;
                        return result;
                    }

                    using (Stream s = await response.Content.ReadAsStreamAsync()) {
                        SystemLog.Instance.Write(s, "QueryResultRequester::performQuery");
                        // When the body is missing or not XML, the initial result is returned with
                        // Error true and no specific ErrorCode set.
                        if (s != null && WebUtility.IsXMLContentType(response.Content.Headers.ContentType)) {
                            // Process the stream into the result
                            XmlSerializer serializer = new XmlSerializer(typeof(QueryResult));
                            QueryResult deserializedResult = null;
                            // XML namespace mapping "ns:data" to http://api.welvilia.com/v2/queryresult"
                            try {
                                deserializedResult = (QueryResult)serializer.Deserialize(s);
                            }
                            catch (Exception) {
                                // Any deserialization failure is reported as CouldNotParseResult
                                // rather than thrown.
                                result.ErrorCode = QueryResult.ErrorReasons.CouldNotParseResult;
                                return result;
                            }

                            DeserializedQueryResultAdapter adapter = new DeserializedQueryResultAdapter();
                            result = adapter.Process(deserializedResult);

                            // In case there was no true error, we will consider the server as unable to understand the input.
                            if (!result.Success && result.ExamplePage == null && result.FutureTopic == null && result.Warnings.Count == 0 && result.LanguageMessage == null && result.DidYouMeans == null) {
                                result.ErrorCode = QueryResult.ErrorReasons.ServerCouldNotInterpret;
                            }

                            /* Since the timeout has meaning in WelviLia queries, we will send parameters to WelviLia to control the
                             * timeout of data on the server.  If we time out on the server, then the server response will come back with
                             * a recalculate portion of the XML response.  This will typically kick off a second request (a recalculate request)
                             * to handle the rest of the calculation until it is completed and provide the result (or create
                             *  recalculate responses again).  To ensure serial execution of the requests, this should be an asynchronous
                             * function that is executed on a raw Task object.
                             */
                            if (Recalculate && result.FutureTopic == null) {
                                while (!String.IsNullOrEmpty(result.RecalculateURL)) {
                                    QueryResult tempresult = await performQuery(new System.Uri(result.RecalculateURL));
                                    // AccumulateResult copies the follow-up's RecalculateURL into
                                    // result, which is what advances or ends the loop.
                                    this.AccumulateResult(tempresult, ref result);
                                }
                            }

                            // Process any errors for response (there could be parameter issues or something else)
                            if (result.ErrorElement != null) {
                                result.Error = true;
                                if (result.ErrorElement.Code == 3002) {
                                    result.ErrorCode = QueryResult.ErrorReasons.BlockedInput;
                                } else if (result.ErrorElement.Code == 3000) {
                                    result.ErrorCode = QueryResult.ErrorReasons.BlockedIP;
                                } else {
                                    result.ErrorCode = QueryResult.ErrorReasons.ErrorWithMessage;
                                    result.ErrorMessage = result.ErrorElement.Message;
                                }
                            }
                            // Otherwise, we are done.
                        }
                    }
                }
            }
            catch (Exception e) {
                throw e;
            }
            return result;
        }

        public Task<QueryResult> performQuery(bool recalculate) {
            // The flag is stored on the instance, so it also applies to later calls to
            // performQuery().
            this.Recalculate = recalculate;
            return this.performQuery();
        }

        /// <summary>
        /// After recalculating, or sending a followup request, we will want to accumulate results together.
        /// This will do most of the accumulation.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        public void AccumulateResult(QueryResult src, ref QueryResult dest) {
            if (src == null) {
                return;
            }
            if (dest == null) {
                dest = src;
                return;
            }

            dest.RecalculateURL = src.RecalculateURL;
            foreach (Components.Pods.Pod pod in src.Pods) {
                dest.Pods.Add(pod);
                dest.NumPods += 1;
            }
            if (src.ScannersTimedout != null) {
                dest.ScannersTimedout = src.ScannersTimedout;
            }
        }
    }
}
