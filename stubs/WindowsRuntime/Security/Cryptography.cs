// Stand-in for Windows.Security.Cryptography(.Core): buffers, hex and hashing over System.Security.Cryptography.
using System;
using System.Text;
using Windows.Storage.Streams;

namespace Windows.Security.Cryptography
{
    public enum BinaryStringEncoding { Utf8 = 0 }

    public static class CryptographicBuffer
    {
        /// <summary>
        /// The encoding argument is ignored and the text is always encoded as UTF-8, while the real
        /// method also supports the UTF-16 encodings.
        /// </summary>
        public static IBuffer ConvertStringToBinary(string value, BinaryStringEncoding encoding) =>
            new Windows.Storage.Streams.Buffer(Encoding.UTF8.GetBytes(value));

        public static string EncodeToHexString(IBuffer buffer) =>
            Convert.ToHexString(((Windows.Storage.Streams.Buffer)buffer).ToArray()).ToLowerInvariant();
    }
}

namespace Windows.Security.Cryptography.Core
{
    public static class HashAlgorithmNames
    {
        public static string Md5 => "MD5";
        public static string Sha1 => "SHA1";
    }

    public sealed class HashAlgorithmProvider
    {
        private readonly Func<byte[], byte[]> _hash;

        private HashAlgorithmProvider(Func<byte[], byte[]> hash) { _hash = hash; }

        public static HashAlgorithmProvider OpenAlgorithm(string algorithm)
        {
            switch (algorithm.ToUpperInvariant())
            {
                case "MD5": return new HashAlgorithmProvider(global::System.Security.Cryptography.MD5.HashData);
                case "SHA1": return new HashAlgorithmProvider(global::System.Security.Cryptography.SHA1.HashData);
                default: throw new ArgumentException("Value does not fall within the expected range.", nameof(algorithm));
            }
        }

        public IBuffer HashData(IBuffer data) =>
            new Windows.Storage.Streams.Buffer(_hash(((Windows.Storage.Streams.Buffer)data).ToArray()));
    }
}
