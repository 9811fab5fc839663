/*
 * Static helpers used across the app. They cover signing a URL with an MD5 digest of its sorted
 * query parameters, merging items into a list in place, replacing many substrings at once, and
 * XAML focus, binding and visual-tree helpers. They also turn a lambda into a property name,
 * choose a storage folder and read streams into strings or memory. The methods share no state
 * except the public RenderingDPI field, and none depends on another being called first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Text;
using System.Windows.Input;
using Windows.Foundation;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage;
using Windows.Storage.Streams;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using System.Text.RegularExpressions;

namespace CyvaLor.Core
{
    public static class Utilities
    {
        /// <summary>
        /// Returns null for an empty URL or secret. Otherwise it returns the URL with "&amp;sig="
        /// and a hex MD5 digest appended. The digest covers the secret followed by each key and
        /// value, sorted. Example: "x?b=2&amp;a=1" hashes secret + "a1b2".
        /// </summary>
        public static String SecretizeUrl(String url, String secret)
        {
            if (url == null || url == "")
            {
                return null;
            }
            else if (secret == null || secret == "")
            {
                return null;
            }
            
            String hashedUrl = url;
            // Takes everything after the last '?'. If there is no '?', LastIndexOf gives -1, so
            // the whole URL is parsed as parameters.
            String urlParams = url.Substring(url.LastIndexOf('?') + 1);

            String strToHash = "";
            String[] ampersandTokens = urlParams.Split('&');

            List<KeyValuePair<string, string>> paramList = new List<KeyValuePair<string,string>>();
            foreach (String token in ampersandTokens)
            {
                String[] kv = token.Split('=');
                // Tokens without '=' or with an empty key are skipped. For "a=1=2" only "1" is
                // kept as the value.
                if (kv.Length >= 2 && !String.IsNullOrEmpty(kv[0]))
                {
                    paramList.Add(new KeyValuePair<string, string>(kv[0], kv[1]));
                }
            }

            // Sorting makes the digest independent of the parameter order in the URL.
            paramList.Sort(new UrlParamComparer());

            strToHash = secret;
            foreach (KeyValuePair<string, string> pair in paramList)
            {
                strToHash += pair.Key + pair.Value;
            }

            IBuffer buff = CryptographicBuffer.ConvertStringToBinary(strToHash, BinaryStringEncoding.Utf8);
            HashAlgorithmProvider prov = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Md5);
            IBuffer hashed = prov.HashData(buff);

            // The sig is always joined with '&', even when the URL had no query string.
            hashedUrl += "&sig=" + CryptographicBuffer.EncodeToHexString(hashed).Replace("-", "");

            return hashedUrl;
        }

        /// <summary>
        /// Orders pairs by ordinal key, then by ordinal value, so duplicate keys still sort the
        /// same way every time.
        /// </summary>
        internal class UrlParamComparer : IComparer<KeyValuePair<string, string>>
        {
            int IComparer<KeyValuePair<string, string>>.Compare(KeyValuePair<string, string> x, KeyValuePair<string, string> y)
            {
                int keyCompareRet = String.Compare(x.Key, y.Key, StringComparison.Ordinal);
                if (keyCompareRet != 0)
                {
                    return keyCompareRet;
                }
                else
                {
                    return String.Compare(x.Value, y.Value, StringComparison.Ordinal);
                }
            }
        }

        /// <summary>
        /// Merge lists
        /// </summary>
        public static void MergeLists(IList src, IList dest)
        {
            // Copies src items missing from dest into dest. It starts at the position where src[0]
            // sits in dest, or at 0 if src[0] is absent, comparing by reference. Example: src
            // [A,B,C,D] and dest [A,B] skip A and B, then append C and D. Each src item must be an
            // ObservableObject, or the foreach cast throws.
            if (src.Count == 0)
            {
                return;
            }

            int srcStart = 0;
            object srcSeed = src[0];
         
            // find srcSeed in dest
            for (int i = 0; i < dest.Count; ++i)
            {
                if (srcSeed == dest[i]) {
                    srcStart = i;
                    break;
                }
            }

            foreach (ObservableObject obj in src) {

                // Stops as soon as dest is as long as src, so dest never grows past src's count.
                if (src.Count == dest.Count) {
                    return;
                }

                // raw copy
                if (srcStart >= dest.Count)
                {
                    dest.Add(obj);
                }
                else if (obj != dest[srcStart])
                {
                    dest.Insert(srcStart, obj);
                }

                ++srcStart;
            }
        }

        /// <summary>
        /// http://stackoverflow.com/a/7808779
        /// </summary>
        public static string MultipleReplace(string str, Dictionary<string, string> replacements)
        {
            // Builds one alternation of the escaped keys. At each position the first key in
            // dictionary order that matches wins, and the matched text is looked up exactly as
            // written.
            Regex rx = new Regex(string.Join("|", replacements.Keys.Select(k => Regex.Escape(k))));
            return rx.Replace(str, m => replacements[m.Value]);
        }

        /// <summary>
        /// Forces the focused element to update binding.
        /// </summary>
        /// <param name="property">The property.</param>
        public static void ForceFocusedElementToUpdateBinding(DependencyProperty property)
        {
            // Pushes the focused element's current value for the property into its binding source.
            // Nothing happens if the focused element is not a FrameworkElement or has no binding
            // on that property.
            var element = FocusManager.GetFocusedElement();
            var feElement = element as FrameworkElement;
            if (feElement != null)
            {
                var b = feElement.GetBindingExpression(property);
                if (b != null)
                {
                    b.UpdateSource();
                }
            }
        }

        /// <summary>
        /// http://social.msdn.microsoft.com/Forums/silverlight/en-US/5ace8df2-3b51-4ff6-908f-99ba308f373d/how-to-get-the-containers-of-a-tozeroitemspresenter-in-runtime?forum=silverlightarchitecture
        /// </summary>
        public static T FindItemsPanel<T>(FrameworkElement element)
        {
            // Searches depth-first, in child order. It returns the first T whose visual parent is
            // an ItemsPresenter, or default(T) if none is found.
            int childrenCount = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as FrameworkElement;
                if (child != null)
                {
                    if (child is T && VisualTreeHelper.GetParent(child) is ItemsPresenter)
                    {
                        return (T)(object)child;
                    }
                    else
                    {
                        var result = FindItemsPanel<T>(child);
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// For () =&gt; obj.Name it returns "Name". A value-type property such as an int is boxed
        /// to object, which wraps the member in a Convert UnaryExpression that is unwrapped here. A
        /// unary expression whose operand is not a member yields an empty string.
        /// </summary>
        public static string GetPropertyNameFromExpression(Expression<Func<object>> expression)
        {
            string propertyName = string.Empty;
            if (null == expression)
            {
                throw new ArgumentException("Expression cannot be null");
            }
            //1. cast to lambda
            var lambda = (LambdaExpression)expression;
            //2. lambda to member, for not value type
            var memberBody = lambda.Body as MemberExpression;
            if (null != memberBody)
            {
                propertyName = memberBody.Member.Name;
            }
            else
            {
                //2. lambda to member for value type
                var unaryExp = lambda.Body as UnaryExpression;
                if (null != unaryExp)
                {
                    var member = unaryExp.Operand as MemberExpression;
                    if (null != member)
                    {
                        propertyName = member.Member.Name;
                    }
                }
                else
                {
                    throw new NotSupportedException("Cannot find unary expression");
                }
            }
            return propertyName;
        }

        /// <summary>
        /// http://stackoverflow.com/questions/17112280/converting-dips-to-doubles-in-an-enumerator
        /// </summary>
        public static double RenderingDPI = 96;

        /// <summary>
        /// Chooses between the app's roaming folder and its local folder.
        /// </summary>
        public static StorageFolder GetStorageFolder(bool roaming)
        {
            return (roaming ? ApplicationData.Current.RoamingFolder : ApplicationData.Current.LocalFolder);
        }

        public static string StreamToString(Stream stream)
        {
            // An unreadable stream is logged and yields an empty string rather than null.
            if (!stream.CanRead)
            {
                SystemLog.Instance.Write("Cannot read stream...", "WebUtility::ResponseStreamToString");
                return "";
            }

            StringBuilder output = new StringBuilder();
            int count = 0;
            byte[] buffer = new byte[8192];
            // One decoder for all chunks keeps a multi-byte UTF-8 character that is split across
            // two reads whole.
            Decoder decoder = UTF8Encoding.UTF8.GetDecoder();
            do
            {
                // Reads 8192-byte chunks until Read returns 0.
                count = stream.Read(buffer, 0, buffer.Length);
                if (count != 0)
                {
                    char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
                    decoder.GetChars(buffer, 0, count, chars, 0);
                    output.Append(chars);
                }
            } while (count > 0 && stream.CanRead);
            // Rewinds the stream for later readers, where it can seek.
            if (stream.CanSeek)
                stream.Seek(0, SeekOrigin.Begin);

            return output.ToString();
        }


        /// <summary>
        /// Copies the rest of the stream into a new MemoryStream. It returns null if the stream
        /// cannot be read or if any read throws. The result's position is left at its end, so
        /// callers must seek to 0 before reading it.
        /// </summary>
        public static MemoryStream StreamToMemoryStream(Stream stream)
        {
            if (!stream.CanRead)
            {
                SystemLog.Instance.Write("Cannot read response stream...", "WebUtility::ResponseStreamToMemoryStream");
                return null;
            }

            var buffer = new MemoryStream();
            try
            {
                int read = 0;
                var chunk = new byte[4096];

                while ((read = stream.Read(chunk, 0, chunk.Length)) != 0)
                {
                    buffer.Write(chunk, 0, read);
                }
            }
            catch (Exception)
            {
                return null;
            }

            return buffer;
        }
    }
}
