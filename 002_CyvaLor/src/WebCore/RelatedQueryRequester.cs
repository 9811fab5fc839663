using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Threading;
using CyvaLor.Core;
using CyvaLor.Components.Extras;

namespace CyvaLor.WebCore
{
    /// <summary>
    /// Class for requesting Related Queries and parsing the resultant response.
    /// </summary>
    public class RelatedQueryRequester : UrlRequester<List<RelatedQuery>>
    {
        public RelatedQueryRequester()
            : base()
        {
        }

        public RelatedQueryRequester(CancellationToken token)
            : base()
        {
            // The token is stored on the base and the request in performQuery uses it.
            this.CancellationToken = token;
        }

        /// <summary>
        /// Performs the query to the given Url and returns a list of related queries. Returns null if there
        /// was an error, Related Queries are missing or if the Related Queries list was empty.
        /// </summary>
        /// <returns>List of related queries or null</returns>
        public override async Task<List<RelatedQuery>> performQuery()
        {
            // Stays null unless an XML body with at least one relatedquery element is
            // deserialized, so callers must treat null as "nothing to show".
            List<RelatedQuery> toReturn = null;

            try
            {
                SystemLog.Instance.Write("Starting Related Queries request for " + this.Url.AbsoluteUri);
                /// Initiate the request, cancelled using this requester's cancellation token.
                using (HttpResponseMessage response = await WebRequester.makeRequestAsync(this.Url, this.CancellationToken))
                {
                    /// Check for errors.
                    if (response == null || ! response.IsSuccessStatusCode)
                        return toReturn;

                    using (Stream responseStream = await response.Content.ReadAsStreamAsync())
                    {
                        // The stream is handed to the log before it is read here; parsing assumes
                        // the log leaves it readable from the start.
                        SystemLog.Instance.Write(responseStream, "RelatedQueryRequester::performPodAsync");
                        /// If the response is in XML, read the stream, else error.
                        if (responseStream != null && WebUtility.IsXMLContentType(response.Content.Headers.ContentType))
                        {
                            using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
                            {
                                /// Set up the XML serializer for the RelatedQueriesList class.
                                XmlSerializer serializer = new XmlSerializer(typeof(RelatedQueriesList));
                                /// Deserialize the list of relatedqueries in the XML response.
                                RelatedQueriesList temp = (RelatedQueriesList)serializer.Deserialize(streamReader);

                                /// If there were related queries in the stream, parse them. Else there was an error.
                                if (temp != null && temp.RelatedQueries != null)
                                {
                                    // toReturn refers to the same list that is filtered below, so
                                    // the removals show up in the returned value.
                                    toReturn = temp.RelatedQueries;
                                    // Temparary hack to remove MathWorld and Mathematica links, until they have their own sections.
                                    List<string> removeInputs = new List<string>();

                                    foreach (RelatedQuery rq in temp.RelatedQueries)
                                    {
                                        // Prefix checks are case-sensitive, while the phrase check
                                        // lowercases the input first.
                                        if (rq.Input.StartsWith("mathworld:") || rq.Input.StartsWith("mathematica:") || rq.Input.ToLower().Contains("handwritten style"))
                                        {
                                            removeInputs.Add(rq.Input);
                                        }
                                    }

                                    // Matching is by Input text and only the first remaining match
                                    // is removed for each entry, so two suggestions with the same
                                    // Input that both match are both removed, one per collected
                                    // entry.
                                    foreach (string removeInput in removeInputs)
                                    {
                                        // Indexing by hand and stopping after the first RemoveAt
                                        // keeps the list from being changed while it is being
                                        // enumerated.
                                        for (int ind = 0; ind < temp.RelatedQueries.Count; ind++)
                                        {
                                            if (temp.RelatedQueries[ind].Input == removeInput)
                                            {
                                                temp.RelatedQueries.RemoveAt(ind);
                                                break;
                                            }
                                        }
                                    }
                                    // End temp hack.
                                    if (toReturn.Count == 0)
                                        toReturn = null;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
            finally
            {
                // Runs on every exit, including the early return on a failed status.
                SystemLog.Instance.Write("Finished Related Queries request for " + this.Url.AbsoluteUri);
            }

            return toReturn;
        }

        /// <summary>
        /// Wrapper class for the List of Related Queries, so we can take advantage of the XML serializer.
        /// This class lets us serialize the List<RelatedQuery> type. Needed in this way because there
        /// is no "list" element from the server, just a series of <relatedquery> elements outside the
        /// root <relatedqueries> element.
        /// </summary>
        [XmlRoot("relatedqueries")]
        public class RelatedQueriesList
        {
            /// <summary>
            /// The list of Related Queries. Each XML "relatedquery" element will be stored in this list
            /// when deserialized. Each item in the list is of type RelatedQuery.
            /// </summary>
            [XmlElement("relatedquery", typeof(RelatedQuery))]
            public List<RelatedQuery> RelatedQueries { get; set; }

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to build this type.
            /// </summary>
            public RelatedQueriesList() { }
        }
    }
}
