// Stand-in for Windows.Web.Http: the WinRT HTTP client over System.Net.Http (which honours HTTP_PROXY).
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Storage.Streams;
using Windows.Web.Http.Headers;
using Net = System.Net.Http;

namespace Windows.Web.Http
{
    public enum HttpCompletionOption { ResponseContentRead = 0, ResponseHeadersRead = 1 }

    /// <summary>
    /// Empty here, unlike the Windows struct, which carries the stage and byte counts; neither
    /// sending nor writing content in this stub reports any progress.
    /// </summary>
    public struct HttpProgress { }

    public sealed class HttpMethod
    {
        private HttpMethod(Net.HttpMethod method) { Method = method; }
        internal Net.HttpMethod Method { get; }
        public static HttpMethod Get { get; } = new HttpMethod(Net.HttpMethod.Get);
        public static HttpMethod Post { get; } = new HttpMethod(Net.HttpMethod.Post);
    }

    public sealed class HttpRequestMessage : IDisposable
    {
        public HttpRequestMessage(HttpMethod method, Uri uri)
        {
            Method = method;
            RequestUri = uri;
        }

        internal HttpMethod Method { get; }
        internal Uri RequestUri { get; }
        public HttpRequestHeaderCollection Headers { get; } = new HttpRequestHeaderCollection();
        /// <summary>
        /// Disposing does nothing in this stub, while the Windows message releases what it holds.
        /// </summary>
        public void Dispose() { }
    }

    public interface IHttpContent : IDisposable
    {
        HttpContentHeaderCollection Headers { get; }
        IAsyncOperationWithProgress<ulong, ulong> WriteToStreamAsync(IOutputStream outputStream);
    }

    internal sealed class HttpContent : IHttpContent
    {
        private readonly Net.HttpContent _content;

        internal HttpContent(Net.HttpContent content)
        {
            _content = content;
            // Only the media type of Content-Type is copied, so its charset and every other
            // content header are lost, unlike Windows, whose content headers carry them.
            Headers = new HttpContentHeaderCollection { ContentType = content.Headers.ContentType == null ? null : new HttpMediaTypeHeaderValue(content.Headers.ContentType.MediaType) };
        }

        public HttpContentHeaderCollection Headers { get; }

        public IAsyncOperationWithProgress<ulong, ulong> WriteToStreamAsync(IOutputStream outputStream) =>
            AsyncInfo.RunWithProgress<ulong, ulong>(async ct =>
            {
                var target = global::System.IO.WindowsRuntimeStreamExtensions.AsStreamForWrite(outputStream);
                long start = target.Position;
                await _content.CopyToAsync(target, ct);
                return (ulong)(target.Position - start);
            });

        public void Dispose() => _content.Dispose();
    }

    public sealed class HttpResponseMessage : IDisposable
    {
        private readonly Net.HttpResponseMessage _response;

        internal HttpResponseMessage(Net.HttpResponseMessage response)
        {
            _response = response;
            Content = new HttpContent(response.Content);
        }

        public IHttpContent Content { get; }
        public bool IsSuccessStatusCode => _response.IsSuccessStatusCode;

        public HttpResponseMessage EnsureSuccessStatusCode()
        {
            if (!IsSuccessStatusCode)
            {
                throw new Exception("The HTTP status code " + (int)_response.StatusCode + " (" + _response.ReasonPhrase + ") does not indicate success.");
            }
            return this;
        }

        public void Dispose() => _response.Dispose();
    }

    public sealed class HttpClient
    {
        private static readonly Net.HttpClient Client = new Net.HttpClient();

        public IAsyncOperationWithProgress<HttpResponseMessage, HttpProgress> SendRequestAsync(HttpRequestMessage request, HttpCompletionOption completionOption) =>
            AsyncInfo.RunWithProgress<HttpResponseMessage, HttpProgress>(async ct =>
            {
                var message = new Net.HttpRequestMessage(request.Method.Method, request.RequestUri);
                if (request.Headers.UserAgent.Value.Length > 0)
                {
                    message.Headers.TryAddWithoutValidation("User-Agent", request.Headers.UserAgent.Value);
                }
                var response = await Client.SendAsync(message, completionOption == HttpCompletionOption.ResponseContentRead
                    ? Net.HttpCompletionOption.ResponseContentRead : Net.HttpCompletionOption.ResponseHeadersRead, ct);
                return new HttpResponseMessage(response);
            });
    }
}

namespace Windows.Web.Http.Headers
{
    public sealed class HttpRequestHeaderCollection
    {
        public HttpProductInfoHeaderValueCollection UserAgent { get; } = new HttpProductInfoHeaderValueCollection();
    }

    public sealed class HttpProductInfoHeaderValueCollection
    {
        internal string Value { get; private set; } = "";

        public void Add(HttpProductInfoHeaderValue item) => Value = Value.Length == 0 ? item.Value : Value + " " + item.Value;
    }

    public sealed class HttpProductInfoHeaderValue
    {
        public HttpProductInfoHeaderValue(string productComment) { Value = productComment; }
        internal string Value { get; }
    }

    public sealed class HttpContentHeaderCollection
    {
        public HttpMediaTypeHeaderValue ContentType { get; set; }
    }

    public sealed class HttpMediaTypeHeaderValue
    {
        public HttpMediaTypeHeaderValue(string mediaType) { MediaType = mediaType; }
        public string MediaType { get; set; }
    }
}
