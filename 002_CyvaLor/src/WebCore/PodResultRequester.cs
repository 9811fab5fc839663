/*
 * Fetches one pod from a URL in two ways. performQuery reruns the full query with Recalculate set
 * and picks a pod from the result: the only pod if exactly one came back, otherwise the pod whose
 * ID equals PodID; it returns null on no match or any exception. performPodAsync instead requests
 * the URL directly, deserializes an XML body into a Pod and passes it through
 * DeserializedPodAdapter. It reports failure through the Pod's Error flag rather than null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using CyvaLor.Components;
using CyvaLor.Components.Pods;
using CyvaLor.Deserialization;
using CyvaLor.Core;

namespace CyvaLor.WebCore
{
    public class PodResultRequester : UrlRequester<Pod>
    {
        public string PodID { get; set; }

        public PodResultRequester(Uri url, string id)
        {
            Url = url;
            PodID = id;
        }
        public override async Task<Pod> performQuery()
        {
            var query = new QueryResultRequester(this.Url);
            query.Recalculate = true;

            try
            {
                QueryResult queryResult = await query.performQuery(true);
                // When exactly one pod is returned it is used without comparing its ID to PodID;
                // zero pods falls through to null.
                if (queryResult.PodCount == 1)
                    return queryResult.Pods.FirstOrDefault();
                else if (queryResult.PodCount > 1)
                {
                    foreach (var pod in queryResult.Pods)
                    {
                        if (pod.ID == PodID)
                            return pod;
                    }
                }

                if (this.CancellationToken.IsCancellationRequested)
                    return null;
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        public async Task<Pod> performPodAsync()
        {
            // Error starts as true, so every early exit (null response, failed status, non-XML
            // content) returns a failed pod; only a successful adapter call replaces it.
            var podResult = new Pod();
            podResult.Error = true;

            try
            {
                SystemLog.Instance.Write("Starting request for pod @ " + Url.AbsoluteUri, null);
                using (var response = await WebRequester.makeRequestAsync(this.Url, WebRequester.DefaultCancelTokenName))
                {
                    response?.RequestMessage.Dispose();
                    SystemLog.Instance.Write("Finished request for pod @ " + Url.AbsoluteUri, null);
                    if (response == null || !response.IsSuccessStatusCode)
                        return podResult;

                    using (var stream = await response.Content.ReadAsStreamAsync())
                    {
                        SystemLog.Instance.Write(stream, "PodResultRequester::performPodAsync");
                        // Bodies without an XML content type are not parsed and leave the failed
                        // pod in place.
                        if (stream != null && WebUtility.IsXMLContentType(response.Content.Headers.ContentType))
                        {
                            var serializer = new XmlSerializer(typeof(Pod));

                            try
                            {
                                podResult = new DeserializedPodAdapter().Process((Pod)serializer.Deserialize(stream));
                            }
                            catch (Exception)
                            {
                                // A body that fails to deserialize leaves podResult as the initial
                                // failed pod.
                                podResult.Error = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                podResult.Error = true;
            }

            return podResult;
        }
    }
}
