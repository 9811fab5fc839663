using Windows.System;
using System;
using System.Net;
using System.Net.Http.Headers;
using System.Collections.Generic;
using CyvaLor.Core;
using System.Threading.Tasks;
using Windows.Web.Http;
using WINRT = Windows.Web.Http;

namespace CyvaLor.WebCore
{
    /// <summary>
    /// Class to hold utility functions like building welvilia links,
    /// creating query strings and parsing query strings out of Uris.
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// Enumeration holding the different kinds of links the App can generate.
        /// </summary>
        public enum AppLinkStyle { Input, Random, ExamplesSection }

        /// <summary>
        /// Method to build the proper Uri for opening the Windows 8.1 WelviLia App directly
        /// to the given style (currently only to input with pre-filled input or to a random link).
        /// </summary>
        /// <param name="style">The link type to build.</param>
        /// <param name="input">The pre-filled input for this link.</param>
        /// <returns>A Uri to be used as the target operand of an Application.LaunchUriAsync call.</returns>
        public static Uri BuildAppLink(AppLinkStyle style, string input)
        {
            // Empty input gives null for every style, including Random, which does not use the
            // input.
            if (input == null || input == "") return null;

            switch (style)
            {
                // Any enum value not listed falls through to the Input link.
                default:
                case AppLinkStyle.Input:
                    return new Uri("welvilia:///?i=" + WebUtility.EncodeString(input));

                case AppLinkStyle.ExamplesSection:
                    return new Uri("welvilia:///?e=" + WebUtility.EncodeString(input));

                case AppLinkStyle.Random:
                    return new Uri("welvilia:///random");
            }
        }

        /// <summary>
        /// Method to build the proper Uri for autocompletion with the WelviLia server.
        /// </summary>
        /// <param name="input">The current input into the query box.</param>
        /// <param name="count">The max number of autocomplete values to return from the server.</param>
        /// <returns>A Uri to be used as the target of a UrlRequester which will parse and return the autocompletion XML.</returns>
        public static Uri BuildAutoCompletionsLink(string input, uint count)
        {
            if (input == null) return null;

            // qr=0 and im=0 are sent as given; count goes in as a plain decimal, e.g. 5 gives
            // "&num=5".
            return new Uri("http://www.welvilia.com/autocomplete/v1/query?appid=" + QueryBuilder.Instance.ApplicationID + "&i=" + WebUtility.EncodeString(input) + "&qr=0&im=0&num=" + count.ToString());
        }

        /// <summary>
        /// Method to build a Uri with the given input which will open in the appropriate weblink on their servers.
        /// </summary>
        /// <param name="input">The original input for the pod.</param>
        /// <returns>A Uri that will launch the pod page's corresponding web page.</returns>
        public static Uri BuildWebLink(string input)
        {
            // Null input opens the site root instead of an input page.
            if (input == null)
                return new Uri("http://www.welvilia.com");

            return new Uri("http://www.welvilia.com/input/?i=" + WebUtility.EncodeString(input));
        }

        /// <summary>
        /// Method to build a Uri with the given info which will open in the feedback submission page on their servers.
        /// </summary>
        /// <param name="input">The original i= parameter for the feedback page.</param>
        /// <param name="assumptions">The assumptions used for the input in the feedback page.</param>
        /// <param name="name">The name of the person filling out the feedback form.</param>
        /// <param name="email">The email of the person filling out the feedback form.</param>
        /// <param name="country">The country of the person filling out the feedback form.</param>
        /// <param name="occupation">The occupation of the person filling out the feedback form.</param>
        /// <param name="organization">The organization of the person filling out the feedback form.</param>
        /// <param name="comments">The feedback comments.</param>
        /// <returns>A Uri to access the feedback form</returns>
        public static Uri BuildFeedbackFormLink(string input, string assumptions, string name, string email, string country, string occupation,
            string organization, string comments)
        {
            // Only input is required; other null fields still add their parameter name with an
            // empty value, e.g. "&Name=&Email=...".
            if (String.IsNullOrWhiteSpace(input))
                return null;

            string uri = "http://www.welvilia.com/input/sendmessage.jsp?i=" + EncodeString(input);

            // Assumptions.
            uri += "&rawassumptions=";
            // Null and empty assumptions both leave the value blank.
            if (assumptions != null && assumptions != "")
                uri += EncodeString(assumptions);

            // Name.
            uri += "&Name=";
            if (name != null )
                uri += EncodeString(name);

            // Email.
            uri += "&Email=";
            if (email != null)
                uri += EncodeString(email);

            // Country
            uri += "&Country=";
            if (country != null)
                uri += EncodeString(country);

            // Occupation
            uri += "&Occupation=";
            if (occupation != null)
                uri += EncodeString(occupation);

            // Organization
            uri += "&Organization=";
            if (organization != null)
                uri += EncodeString(organization);

            // Comments
            uri += "&Message=";
            if (comments != null)
                uri += EncodeString(comments);

            return new Uri(uri);
        }

        /// <summary>
        /// Method for performing the Feedback Form request to the server.
        /// </summary>
        /// <param name="uri">Uri of the message page</param>
        /// <param name="useragent">UserAgent string for that page.</param>
        /// <returns>true if the query was submitted, false otherwise</returns>
        public static async Task<bool> SubmitFormRequest(Uri uri, string useragent)
        {
            try
            {
                SystemLog.Instance.Write("Started submitting feedback...");
                // Uses the Windows.Web.Http client, not the shared System.Net.Http one, so
                // WebRequester timeouts and cancellation do not apply here.
                HttpRequestMessage request = new HttpRequestMessage(Windows.Web.Http.HttpMethod.Post, uri);
                request.Headers.UserAgent.Add(new Windows.Web.Http.Headers.HttpProductInfoHeaderValue(useragent));
                HttpClient client = new HttpClient();
                // ResponseHeadersRead completes once headers arrive; only the status code is
                // checked.
                HttpResponseMessage response = await client.SendRequestAsync(request, HttpCompletionOption.ResponseHeadersRead);
                return response.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                SystemLog.Instance.Write("=============================================================================================================================");
                SystemLog.Instance.Write("An exception was thrown while submitting feedback...");
                SystemLog.Instance.Write("=============================================================================================================================");
                return false;
            }
            finally
            {
                SystemLog.Instance.Write("Finished submitting feedback...");
            }
        }

        /// <summary>
        /// Method to decode a string of any escaped characters and '+' characters in the source string 
        /// representing a ' ' character in the target string.
        /// </summary>
        /// <param name="toDecode">The string to be decoded.</param>
        /// <returns>The decoded string.</returns>
        public static string DecodeString(string toDecode)
        {
            // '+' becomes a space before percent-decoding, so an encoded "%2B" still decodes to a
            // literal '+'.
            string temp = toDecode.Replace('+', ' ');
            return System.Net.WebUtility.UrlDecode(temp);
        }

        /// <summary>
        /// Method to encode a string of any illegal charaters into the encoded string representation
        /// suitable for a URL.
        /// </summary>
        /// <param name="toEncode">The string to be encoded.</param>
        /// <returns>The encoded string.</returns>
        public static string EncodeString(string toEncode)
        {
            // UrlEncode writes spaces as '+', which DecodeString turns back into spaces.
            toEncode = System.Net.WebUtility.UrlEncode(toEncode);

            // :=%3A
            toEncode = toEncode.Replace("%3A", ":");

            // ~=%7E
            toEncode = toEncode.Replace("%7E", "~");

            return toEncode;
        }

        /// <summary>
        /// Method to NavigateToExternalUrl using the Launcher.
        /// </summary>
        /// <param name="url">The URL to open in an external App.</param>
        public static void NavigateToExternalUrl(string url)
        {
            // Fire-and-forget: the launch result and any failure are not observed.
            Windows.System.Launcher.LaunchUriAsync(new Uri(url)).AsTask();
        }
        
        /// <summary>
        /// Methid to open in the WelviLia App with the given pre-filled input. Uses the buildAppLink function.
        /// </summary>
        /// <param name="input">The pre-filled input for the App.</param>
        public static void OpenInWelviLiaApp(string input)
        {
            var options = new LauncherOptions();
            options.PreferredApplicationDisplayName = "WelviLia";
            options.PreferredApplicationPackageFamilyName = "YOUR_PACKAGE_FAMILY_NAME";
            // BuildAppLink returns null for null or empty input, which has nothing to open.
            Uri link = WebUtility.BuildAppLink(AppLinkStyle.Input, input);
            if (link != null)
                Windows.System.Launcher.LaunchUriAsync(link, options).AsTask();
        }

        /// <summary>
        /// Method used to parse a query string from a Uri.
        /// </summary>
        /// <param name="theUri"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ParseQueryParameters(Uri theUri)
        {
            string query = theUri.Query;
            if (query.StartsWith("?"))
                query = query.Remove(0, 1);

            // A pair with '=' inside its value splits into more than two parts and is skipped, as
            // is a bare key without '='.
            string[] pairs = query.Split('&');

            Dictionary<string, string> toReturn = new Dictionary<string, string>();

            foreach (string pair in pairs)
            {
                string[] kvp = pair.Split('=');

                // Keys are lowercased; a key repeated in any case keeps its last value.
                if (kvp.Length == 2)                
                    toReturn[DecodeString(kvp[0]).ToLower()] = DecodeString(kvp[1]);                
            }

            return toReturn;
        }

        /// <summary>
        /// Method to check if the given MediaTypeHeader value is either of the accceptable
        /// XML content types returned from WA's servers.
        /// </summary>
        /// <param name="type">MediaTypeHeaderValue</param>
        /// <returns>True or False.</returns>
        public static bool IsXMLContentType(MediaTypeHeaderValue type)
        {
            // Compares MediaType only, so charset parameters do not matter; the match is exact and
            // case-sensitive, and a null header throws.
            return type.MediaType == "text/xml" || type.MediaType == "application/xml";
        }

        public static bool IsImageContentType(WINRT::Headers.HttpMediaTypeHeaderValue type)
        {
            return type.MediaType == "image/png" || type.MediaType == "image/gif";
        }

        public static bool IsPNGContentType(WINRT::Headers.HttpMediaTypeHeaderValue type)
        {
            return type.MediaType == "image/png";
        }
    }
}
